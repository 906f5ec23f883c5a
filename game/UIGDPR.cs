/*
 * Handles the privacy-consent buttons: each stores the choice in GameState.userConsent (1 agree, 0
 * decline), reports the click as an event, then refreshes the settings panel.
 */
using UnityEngine;

public class UIGDPR : MonoBehaviour {

	/// <summary>
	/// Passed as the third argument of every consent event sent from this panel.
	/// </summary>
	public string context = string.Empty;

	public void PrivacyPolicy ()
	{
		ElmeMex.CompanyInfo.CompanyInfoManager.Instance.DisplayPrivacyPolicy();
		SkaterGoliath.Instance.SendPrivacyPolicyConsent( "click", "privacy_policy", context );
	}

	public void ButtonGDPRAgree()
	{
		GameState.Instance.userConsent = 1;
		SkaterGoliath.Instance.SendPrivacyPolicyConsent( "click", "gave_ad_permission", context );
		GameState.Instance.gameUI.UISettings.GetComponent<UISettings>().RefreshGDPR();
	}

	public void ButtonGDPRDecline()
	{
		GameState.Instance.userConsent = 0;
		SkaterGoliath.Instance.SendPrivacyPolicyConsent( "click", "denied_ad_permission", context );
		GameState.Instance.gameUI.UISettings.GetComponent<UISettings>().RefreshGDPR();
	}
}
