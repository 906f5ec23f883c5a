/*
 * Drives the rewarded-video popup. ShowAd opens a connecting panel, and when the rewarded
 * placement isn't ready, WaitForAd polls it for up to twelve seconds: it shows the ad once ready,
 * or hides the popup on timeout. The other Show methods switch to a result panel (post-ad offer,
 * double-up total or no ads). Each first restores the background colour and dialogue scale
 * captured in Awake, then eases the dialogue in. Closing returns to the game-over or vending
 * screen according to GameState.currentGameState, and on Android the back key closes whichever
 * result panel is active.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIVideoAd : MonoBehaviour
{
    public GameObject UIConnecting;
    public GameObject UIAd;
    public GameObject UIPostAd;
    public GameObject UIDoubleUpPostAd;
    public GameObject UINoAd;
    public GameObject background;
    public GameObject dialogue;

    public TextMeshProUGUI rewardedAdValueText;
    public TextMeshProUGUI postAdValueText;
    public TextMeshProUGUI infoText;
    public TextMeshProUGUI rewardedDoubleAdValueText;
    public TextMeshProUGUI infoDoubleText;

    public Image connectingFill;

    /// <summary>
    /// Captured once in Awake so each Show method can reset the background and dialogue to their
    /// starting look before EaseIn runs.
    /// </summary>
    Color bgcolor;
    Vector3 scale;

    /// <summary>
    /// Kind of ad this popup was opened for; WatchAnother requests the same kind again.
    /// </summary>
    public adType adType;
    void Awake()
    {
        bgcolor = background.GetComponent<Image>().color;
        scale = dialogue.transform.localScale;
    }

    private void Start()
    {
    }
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Checked in this order, so if several panels are active the no-ads panel wins,
                // then double-up, then the post-ad offer; the connecting and ad panels ignore the
                // back key.
                if (UINoAd.activeSelf)
                {
                    ButtonNoAdsOk();
                }
                else if (UIDoubleUpPostAd.activeSelf)
                {
                    DoubleUpClose();
                }
                else if (UIPostAd.activeSelf)
                {
                    Close();
                }
            }
        }
    }
    public void ShowAd(adType _type)
    {

        gameObject.SetActive(true);
        adType = _type;
        // Resets every sub-panel so only the connecting view is visible, clearing any panel left
        // from a previous ad.
        UIConnecting.SetActive(true);
        UIAd.SetActive(false);
        UIPostAd.SetActive(false);
        UINoAd.SetActive(false);
        UIDoubleUpPostAd.SetActive(false);
        connectingFill.fillAmount = 1f;
        // Only an unready placement starts the wait; if it is already ready, no coroutine runs and
        // the connecting panel stays up.
        if(!GameState.Instance.rewardedPlacement.IsReady())
        {
            StartCoroutine(WaitForAd());
        }
      
    }
    public void ShowPostAd(int _rewardedAdValue, int _newAdValue)
    {
        UIConnecting.SetActive(false);
        gameObject.SetActive(true);
        // Both values get a plus prefix, so 50 shows as "+50".
        rewardedAdValueText.text = "+" + _rewardedAdValue.ToString();
        postAdValueText.text = "+" + _newAdValue.ToString();
        infoText.text = "You have received " + _rewardedAdValue + " coins\nfor viewing the video.\n\nWould you watch another\nfor an additional " +  _newAdValue + " coins?";

        GameState.Instance.gameUI.UICurrency.GetComponent<UICurrency>().Refresh();
        SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_popupShowUp, this.transform.position, pitchVariance.Mild, 1);
        UIPostAd.SetActive(true);
        background.GetComponent<Image>().color = bgcolor;
        dialogue.transform.localScale = scale;
        StartCoroutine(GameState.Instance.EaseIn(dialogue, 0.3f));


    }

    public void ShowDoubleUpPostAd(int _rewardedAdValue)
    {
        UIConnecting.SetActive(false);
        gameObject.SetActive(true);
        // The passed value is doubled for display: 25 shows as "+50" and as a total of 50 coins.
        rewardedDoubleAdValueText.text = "+" + (_rewardedAdValue*2).ToString();
        infoDoubleText.text = "You doubled the contents and have now received a total of " + (_rewardedAdValue * 2) + " coins!";

        GameState.Instance.gameUI.UICurrency.GetComponent<UICurrency>().Refresh();
        SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_popupShowUp, this.transform.position, pitchVariance.Mild, 1);
        UIDoubleUpPostAd.SetActive(true);
        background.GetComponent<Image>().color = bgcolor;
        dialogue.transform.localScale = scale;
        StartCoroutine(GameState.Instance.EaseIn(dialogue, 0.3f));


    }
    public void HideAd()
    {
        gameObject.SetActive(false);
        if (GameState.currentGameState == gameState.GameOver)
        {
            GameState.Instance.gameUI.UIGameOver.GetComponent<UIGameOver>().Show();
        }
        else if (GameState.currentGameState == gameState.Vending)
        {
            GameState.Instance.gameUI.UIVending.GetComponent<UIVending>().Refresh();
        }
    }
    /// <summary>
    /// Requests the same ad kind again through GameState, which receives the int value of adType.
    /// </summary>
    public void WatchAnother()
    {
        GameState.Instance.ShowAd((int)adType);
    }
    /// <summary>
    /// Same routing as HideAd: the game-over screen is shown again or the vending screen refreshed;
    /// in any other state the popup just hides.
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
        if (GameState.currentGameState == gameState.GameOver)
        {
            GameState.Instance.gameUI.UIGameOver.GetComponent<UIGameOver>().Show();
        }
        else if (GameState.currentGameState == gameState.Vending)
        {
            GameState.Instance.gameUI.UIVending.GetComponent<UIVending>().Refresh();
        }
    }
    public void DoubleUpClose()
    {
        // Always returns to game over, unlike Close, which depends on the current state.
        gameObject.SetActive(false);
        GameState.Instance.gameUI.ChangeState(gameState.GameOver);

    }
    IEnumerator WaitForAd()
    {

        // Unscaled time and realtime waits keep the countdown running even when Time.timeScale is
        // zero.
        float maxWaitTime = 12f;
        float startTime = Time.unscaledTime;
        UIConnecting.SetActive(true);
        connectingFill.fillAmount = 1f;
        while (Time.unscaledTime - startTime < maxWaitTime)
        {
            yield return new WaitForSecondsRealtime(0.1f);
            // The bar drains from 1 to 0 over the wait; after 3 of 12 seconds it reads 1 - 0.25 =
            // 0.75.
            connectingFill.fillAmount = 1f - Mathf.Clamp01((Time.unscaledTime - startTime) / maxWaitTime);
            if (!GameState.Instance.rewardedPlacement.IsReady() && !GameState.Instance.rewardedPlacement.IsShowing())
            {
                continue;
            }
            // Show is called only when the placement is ready and not already showing; if it is
            // showing, the coroutine just ends.
            if (GameState.Instance.rewardedPlacement.IsReady() && !GameState.Instance.rewardedPlacement.IsShowing())
            {
                GameState.Instance.rewardedPlacement.Show();
            }
            yield break;
        }
        connectingFill.fillAmount = 0f;
        HideAd();
        // Tests GameState's currentAdType, not this popup's adType field.
        if (GameState.Instance.currentAdType == adType.SaveMe)
        {

            GameState.Instance.gameUI.ChangeState(gameState.GameOver);
            SkaterGoliath.Instance.SendMatch();
        }
    }

 

    public void ShowNoAds()
    {
        UIConnecting.SetActive(false);
        gameObject.SetActive(true);
        SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_popupShowUp, this.transform.position, pitchVariance.Mild, 1);
        UINoAd.SetActive(true);
        background.GetComponent<Image>().color = bgcolor;
        dialogue.transform.localScale = scale;
        StartCoroutine(GameState.Instance.EaseIn(dialogue, 0.3f));
    }

    /// <summary>
    /// HideAd runs first. Then a save-me ad with a crashed board goes to the piñata screen if a
    /// piñata was picked up, otherwise to game over, and sends the match either way. A double-up ad
    /// in the piñata state goes to game over.
    /// </summary>
    public void ButtonNoAdsOk()
    {
        HideAd();
        if (GameState.Instance.currentAdType == adType.SaveMe)
        {
            if (GameState.Instance.board.crashed)
            {
                if (GameState.Instance.pickedUpPinata)
                {
                    GameState.Instance.gameUI.ChangeState(gameState.Pinata);
                }
                else
                {
                    GameState.Instance.gameUI.ChangeState(gameState.GameOver);
                }
                SkaterGoliath.Instance.SendMatch();
            }
        }
        else if (GameState.currentGameState == gameState.Pinata && GameState.Instance.currentAdType == adType.DoubleUp)
        {
            GameState.Instance.gameUI.ChangeState(gameState.GameOver);
        }

    }
}
