/*
 * Runs a settings sub-screen with a main panel and a team panel. Back, from the button or the
 * Android back key, goes to the settings screen while the main panel is up, and from the team
 * panel returns to the main one. The remaining buttons open support, privacy and terms pages
 * through a shared info-page manager.
 */
using UnityEngine;
/// <summary>
/// Second menu manager
/// </summary>
public class UIOther : MonoBehaviour
{
    public GameObject UIMain;
    public GameObject UITeam;

    // Initialization
    void Start()
    {
    }

    // Handles the back button on Android only (not apple but they don´t allow that button anyway).
    void Update()
    {
        // Same branching as ButtonBack; if neither panel is active, nothing happens.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            if (UIMain.activeSelf)
            {
                GameState.Instance.gameUI.ChangeState(gameState.Settings);
            }
            else if (UITeam.activeSelf)
            {
                UITeam.SetActive(false);
                UIMain.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Resets to the main panel.
    /// </summary>
    public void Show()
    {
        UITeam.SetActive(false);
        UIMain.SetActive(true);
    }

    public void ButtonTeam()
    {
        UIMain.SetActive(false);
        UITeam.SetActive(true);
    }
    // These functions open the company info pages
    public void ButtonSupport()
    {
        ElmeMex.CompanyInfo.CompanyInfoManager.Instance.DisplayCustomerSupportPage();
    }

    public void ButtonBug()
    {
    }
    public void ButtonFeedback()
    {
    }

    public void ButtonPolicy()
    {
        ElmeMex.CompanyInfo.CompanyInfoManager.Instance.DisplayPrivacyPolicy();
    }

    public void ButtonTerms()
    {
        ElmeMex.CompanyInfo.CompanyInfoManager.Instance.DisplayTermsAndConditions();
    }

    public void ButtonBack()
    {
        if (UIMain.activeSelf)
        {
            GameState.Instance.gameUI.ChangeState(gameState.Settings);
        }
        else if (UITeam.activeSelf)
        {
            UITeam.SetActive(false);
            UIMain.SetActive(true);
        }
    }
}
