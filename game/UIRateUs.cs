/*
 * Runs the rate-the-app popup with two screens, a first question and a rate-now screen, by
 * changing which screen the shared UIDialogue shows. Init must run before it is first shown. The
 * buttons record in GameState whether the player rated or dismissed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRateUs : MonoBehaviour
{
	public GameObject mainScreen;
	public GameObject rateNowScreen;
    
	public void Init()
	{
		// Points the UIDialogue at the first screen and hides both screens. GameState is marked so
		// the rating prompt counts as shown.
		this.GetComponent<UIDialogue>().dialogue = mainScreen;

		mainScreen.SetActive(false);
		rateNowScreen.SetActive(false);
        GameState.Instance.ratingShown = true;
	}

	public void ButtonYes()
	{
        this.GetComponent<UIDialogue>().Close();
        // Close comes first, so the first screen is closed while the UIDialogue still points to
        // it. Only then is the target switched to the rate-now screen and shown.
        this.GetComponent<UIDialogue>().dialogue = rateNowScreen;

        mainScreen.SetActive(false);
        rateNowScreen.SetActive(false);

		this.GetComponent<UIDialogue>().Show();
	}

    public void ButtonRateNow()
    {
        this.GetComponent<UIDialogue>().Close();
        GameState.Instance.rated = true;

        Application.OpenURL("market://details?id=" + "com.example.topskater");
    }

	public void ButtonNotReally()
	{
        GameState.Instance.RatingDismissed();

        this.GetComponent<UIDialogue>().Close();
        // Besides dismissing, this path sends the player to the customer support page.
        ElmeMex.CompanyInfo.CompanyInfoManager.Instance.DisplayCustomerSupportPage();
	}

    public void ButtonClose()
    {
        GameState.Instance.RatingDismissed();
        this.GetComponent<UIDialogue>().Close();
    }

	void Update()
	{
        if(Application.platform == RuntimePlatform.Android)
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Both branches close, so Escape does something only while one of the two screens is
			// visible.
			if(mainScreen.activeSelf)
			{
                ButtonClose();
			}
			else if(rateNowScreen.activeSelf)
			{
                ButtonClose();
			}
		}
	}
}
