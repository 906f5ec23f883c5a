/*
 * Drives the in-game HUD: trick buttons, the trick name, score and multiplier popup, the hype bar,
 * the best score, the pause dialogue and a step-based tutorial. It reads and writes shared
 * settings through GameState.Instance. OnEnable rebuilds the HUD each time it is shown: it hides
 * panels, lays out and filters the trick buttons, resets the board unless the previous state was
 * SaveMe, and starts whichever tutorial is due. Trick display runs as StartTrickInfo, then any
 * number of UpdateTrickScore calls, then HideTrickInfo, whose coroutine fades the popup and then
 * hides it. The tutorial and pause panels freeze play by setting Time.timeScale to 0, so any
 * timing that must run during them uses unscaled time.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIGame : MonoBehaviour
{
    public GameObject UIPause;
    public GameObject UITutorial;
    public TextMeshProUGUI debugText;
    public TextMeshProUGUI speedText;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI bestScoreText;
    public TextMeshProUGUI pickupText;
    public TextMeshProUGUI landingText;
    public RectTransform trickButtonsHolder;
    public GameObject[] trickButtons;
    public TextMeshProUGUI[] trickScores;
    public GameObject trickInfo;
    public Image trickNameImage;
    public Image trickScoreImage;
    public Image trickMultiplierImage;
    public TextMeshProUGUI trickName;
    public TextMeshProUGUI trickScore;
    public TextMeshProUGUI trickMultiplier;
    public string[] trickNames;
    public GameObject hypeInfo;
    public Image hypeFill;
    public int tutorialStep;
    public GameObject[] tutorialSteps;
    public GameObject stepNewTrick;
    public GameObject stepNewTrickPanel;
    public GameObject stepCombineTricks;
    public GameObject stepCombineTricksPanel;
    /// <summary>
    /// Holds the pending or running fade, so that a new trick, a new hide or OnEnable can stop it
    /// before the popup is reused.
    /// </summary>
    private IEnumerator trickInfoCoroutine;
    /// <summary>
    /// -1 means no score has been shown yet, so the next UpdateTrickScore always writes its text.
    /// </summary>
    private int prevTrickScore = -1;
    private float scoreSfxPitch = 0.9f;
    /// <summary>
    /// Unscaled time at which tutorial step 3 was shown. Update compares against it because time
    /// scale is 0 during that step.
    /// </summary>
    private float stepAlignedStart;
    /// <summary>
    /// Saved by PauseButon and restored by UnpauseButon, so a game running at a non-default speed
    /// resumes at that same speed.
    /// </summary>
    private float timeScaleBeforePause = 1f;
    private bool spinned_at_first_try = true; // 追踪是否第一次尝试就成功旋转（用于第三步）
    public GameObject continueText;
    public Blink blink;
    public AudioSource scoreSfx;

    private void Start()
    {
        // Runs once, after the first OnEnable. It swaps scene text for Chinese strings and
        // overwrites the first eight trick names, so trickNames needs at least eight entries.
        OnChinesization();
        OnChinesizationPause();
        trickNames[0] = "外跳转";
        trickNames[1] = "倒划";
        trickNames[2] = "前倾";
        trickNames[3] = "后挡板";
        trickNames[4] = "左手抓滑行";
        trickNames[5] = "单手倒立";
        trickNames[6] = "跳跃";
        trickNames[7] = "滑前轮";
    }

    private void OnEnable()
    {
        continueText.SetActive(false);
        blink.enabled = false;
        UIPause.SetActive(false);
        UITutorial.SetActive(false);
        stepNewTrick.SetActive(false);
        stepNewTrickPanel.SetActive(false);
        stepCombineTricks.SetActive(false);
        stepCombineTricksPanel.SetActive(false);
        // Restores full opacity on the name image, because a fade stopped part way leaves its
        // alpha lowered.
        trickNameImage.material.color = Color.white;
        if (trickInfoCoroutine != null)
        {
            StopCoroutine(trickInfoCoroutine);
        }
        trickInfo.SetActive(false);
        hypeInfo.SetActive(false);
        trickButtonsHolder.gameObject.SetActive(GameState.Instance.tricksOn);
        SetTricksPosition();
        // Every button is hidden first, so slots with no matching trick entry stay hidden.
        for (int i = 0; i < trickButtons.Length; i++)
        {
            if (trickButtons[i] != null)
            {
                trickButtons[i].SetActive(false);
            }
        }
        // Index i of data.tricks maps to trickButtons[i]. Entries with id 0 or less are skipped
        // and keep their button hidden. A button shows only when its trick is both unlocked and
        // activated.
        for (int i = 0; i < GameState.Instance.data.tricks.Count; i++)
        {
            if (GameState.Instance.data.tricks[i].id > 0)
            {
                if (GameState.Instance.data.tricks[i].unlocked)
                {
                    trickButtons[i].SetActive(GameState.Instance.data.tricks[i].activated);
                }
                else
                {
                    trickButtons[i].SetActive(false);
                }
            }
        }
        // Coming back from SaveMe keeps the board where it was; any other entry resets it.
        if (GameState.previousGameState != gameState.SaveMe)
        {
            GameState.Instance.board.Reset();
        }
        // The basic tutorial comes first. The combine-tricks step is offered only once that is
        // complete, and only when exactly three tricks are active.
        if (!GameState.Instance.tutorialComplete)
        {
            tutorialStep = 0;
            ContinueTutorial();
        }
        else
        {
            if (!GameState.Instance.trickCombineTutorialComplete && GameState.Instance.data.GetActiveTrickCount() == 3)
            {
                StepCombineTricks();
            }
        }
        bestScoreText.text = "最高分 " + GameState.Instance.data.GetLocation(GameState.Instance.data.selectedLocationId).highscore.ToString();
    }

    /// <summary>
    /// Right-handed: the holder is anchored to the right middle and shifted 50 units left and 100
    /// down. Left-handed: it is anchored to the left middle and shifted 20 right. The 100 by 500
    /// size is the same in both cases.
    /// </summary>
    public void SetTricksPosition()
    {
        if (GameState.Instance.leftHanded == false)
        {
            trickButtonsHolder.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0.5f);
            trickButtonsHolder.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
            trickButtonsHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, -100);
            trickButtonsHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 500);
        }
        else
        {
            trickButtonsHolder.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
            trickButtonsHolder.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
            trickButtonsHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(20, -100);
            trickButtonsHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 500);
        }

        // Score labels align left when the holder sits on the right edge, and right when it sits
        // on the left edge; null slots are skipped.
        foreach (var score in trickScores)
        {
            if (score != null)
            {
                if (!GameState.Instance.leftHanded)
                {
                    score.alignment = TextAlignmentOptions.Left;
                }
                else
                {
                    score.alignment = TextAlignmentOptions.Right;
                }
            }
        }
    }

    void Update()
    {
        // Escape (the Android back key) toggles pause. The closing branch also restores the saved
        // time scale.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (UIPause.activeSelf)
                {
                    UIPause.GetComponent<UIDialogue>().Close();
                    UnpauseButon();
                }
                else
                {
                    PauseButon();
                }
            }
        }
        // Step 3 freezes time, so its 5-second hint timer uses unscaled time. For example, if the
        // step is shown at unscaled 12.0, blink turns on after 17.0 while the step stays visible,
        // and it is switched off on every other frame.
        if ((tutorialStep == 3) && tutorialSteps[3].activeSelf && (Time.unscaledTime - stepAlignedStart) > 5f)
        {
            blink.enabled = true;
        }
        else
        {
            blink.enabled = false;
        }
    }

    public void DebugButton()
    {
        GameState.Instance.gameUI.UIDebug.SetActive(true);
    }

    /// <summary>
    /// Trick ids are 1-based, so id 1 shows trickNames[0]. Any running fade is stopped and full
    /// alpha is restored before the text is filled in.
    /// </summary>
    public void StartTrickInfo(int _trickId, int _score, float _multi)
    {
        if (trickInfoCoroutine != null)
        {
            StopCoroutine(trickInfoCoroutine);
        }
        SetColorsAlpha(1);
        trickName.text = trickNames[(_trickId - 1)];
        // Reset so the next UpdateTrickScore writes its text even if the score equals the previous
        // trick's.
        prevTrickScore = -1;
        trickScoreImage.enabled = true;
        trickScore.enabled = true;
        trickScore.text = _score.ToString();
        Debug.Log("Frontside分数是：" + trickScore.text + "名字是" + trickName.text);
        // The multiplier shows only above 1, with one decimal; for example 2 becomes "2.0倍".
        if (_multi > 1f)
        {
            trickMultiplierImage.enabled = true;
            trickMultiplier.enabled = true;
            trickMultiplier.text = string.Format("{0:F1}倍", _multi);
        }
        else
        {
            trickMultiplierImage.enabled = false;
            trickMultiplier.enabled = false;
        }
        trickInfo.SetActive(true);
        scoreSfxPitch = 0.9f;
    }

    public void UpdateTrickScore(int _score)
    {
        trickScoreImage.enabled = true;
        trickScore.enabled = true;
        // Text is rewritten only when the value changes, so repeated calls with the same score
        // leave it untouched.
        if (prevTrickScore != _score)
        {
            trickScore.text = _score.ToString();
            prevTrickScore = _score;
        }
    }

    public void HideTrickInfo()
    {
        float _duration = 0.7f;
        if (trickInfoCoroutine != null)
        {
            StopCoroutine(trickInfoCoroutine);
        }
        trickInfoCoroutine = FadeOutTrickInfo(_duration);
        // StartCoroutine cannot run on an inactive object. In that case the fade is only stored
        // and the popup is left as it is; the next OnEnable stops the stored fade and hides the
        // popup.
        if (base.gameObject.activeInHierarchy)
        {
            StartCoroutine(trickInfoCoroutine);
        }
    }

    /// <summary>
    /// The three images fade linearly from the name image's starting colour to that colour at alpha
    /// 0, so all three share one start colour. The texts instead lerp from their current colour
    /// each frame with a factor of elapsed³ / duration, so their fade begins slowly and compounds.
    /// With 0.7 s, that factor is about 0.18 at 0.5 s and 0.49 at the end. The loop uses scaled
    /// time, so it holds still while paused.
    /// </summary>
    public IEnumerator FadeOutTrickInfo(float _duration)
    {
        Color startColor = trickNameImage.material.color;
        for (float t = Time.time; (Time.time - t) <= _duration; )
        {
            trickNameImage.material.color = Color.Lerp(startColor, new Color(startColor.r, startColor.g, startColor.b, 0f), (Time.time - t) / _duration);
            trickScoreImage.material.color = Color.Lerp(startColor, new Color(startColor.r, startColor.g, startColor.b, 0f), (Time.time - t) / _duration);
            trickMultiplierImage.material.color = Color.Lerp(startColor, new Color(startColor.r, startColor.g, startColor.b, 0f), (Time.time - t) / _duration);
            trickName.color = Color.Lerp(trickName.color, new Color(trickName.color.r, trickName.color.g, trickName.color.b, 0f), ((Time.time - t) * (Time.time - t) * (Time.time - t)) / _duration);
            trickScore.color = Color.Lerp(trickScore.color, new Color(trickScore.color.r, trickScore.color.g, trickScore.color.b, 0f), ((Time.time - t) * (Time.time - t) * (Time.time - t)) / _duration);
            trickMultiplier.color = Color.Lerp(trickMultiplier.color, new Color(trickMultiplier.color.r, trickMultiplier.color.g, trickMultiplier.color.b, 0f), ((Time.time - t) * (Time.time - t) * (Time.time - t)) / _duration);
            yield return null;
        }
        // Only the name image's alpha is restored here. StartTrickInfo restores all six elements
        // through SetColorsAlpha.
        trickInfo.SetActive(false);
        trickNameImage.material.color = new Color(startColor.r, startColor.g, startColor.b, 1f);
    }

    /// <summary>
    /// Changes only alpha and keeps each element's RGB. The image colours are written on their
    /// materials, while the text colours are written on the components.
    /// </summary>
    public void SetColorsAlpha(float _alpha)
    {
        Color color = trickNameImage.material.color;
        trickNameImage.material.color = new Color(color.r, color.g, color.b, _alpha);
        color = trickScoreImage.material.color;
        trickScoreImage.material.color = new Color(color.r, color.g, color.b, _alpha);
        color = trickMultiplierImage.material.color;
        trickMultiplierImage.material.color = new Color(color.r, color.g, color.b, _alpha);
        trickName.color = new Color(trickName.color.r, trickName.color.g, trickName.color.b, _alpha);
        trickScore.color = new Color(trickScore.color.r, trickScore.color.g, trickScore.color.b, _alpha);
        trickMultiplier.color = new Color(trickMultiplier.color.r, trickMultiplier.color.g, trickMultiplier.color.b, _alpha);
    }

    public void SetHype(float _value, float _max)
    {
        // The bar is hidden when the value is 0 or below, or when max is 0, which also avoids a
        // division by zero. For example, 30 of 120 fills a quarter of the bar.
        if ((_value > 0f) && (_max != 0f))
        {
            hypeInfo.SetActive(true);
            hypeFill.fillAmount = _value / _max;
        }
        else
        {
            hypeInfo.SetActive(false);
        }
    }

    public void Reset()
    {
        GameState.Instance.board.Reset();
    }

    public void PauseButon()
    {
        // Pausing is refused after a crash. The board sound is stopped directly, because a time
        // scale of 0 does not pause audio sources.
        if (!GameState.Instance.board.crashed)
        {
            GameState.Instance.board.boardSfx.Stop();

            timeScaleBeforePause = Time.timeScale;
            Time.timeScale = 0;
            UIPause.GetComponent<UIDialogue>().Show();
        }
    }

    public void ExitButton()
    {
        // Forces normal speed rather than the saved value, then clears the board, the pickups and
        // the pinata.
        Time.timeScale = 1;
        GameState.Instance.board.Reset();
        GameState.Instance.ClearPickups();
        GameState.Instance.board.ClearPinata();
    }

    public void UnpauseButon()
    {
        Time.timeScale = timeScaleBeforePause;
    }

    /// <summary>
    /// Shows the panel for the current tutorialStep. Steps 1 to 3 freeze time until
    /// TutorialButtonPressed restores it, while steps 0 and 4 leave the game running. Values
    /// outside 0 to 4 do nothing.
    /// </summary>
    public void ContinueTutorial()
    {
        switch (tutorialStep)
        {
            default:
                break;
            case 0:
                spinned_at_first_try = true;
                EnableTutorialStep(0);
                UITutorial.SetActive(true);
                break;
            case 1:
                Time.timeScale = 0;
                EnableTutorialStep(1);
                UITutorial.SetActive(true);
                break;
            case 2:
                spinned_at_first_try = false; // 如果执行到这一步，说明第一次没有成功旋转
                Time.timeScale = 0;
                EnableTutorialStep(2);
                UITutorial.SetActive(true);
                break;
            case 3:
                Time.timeScale = 0;
                EnableTutorialStep(3);
                UITutorial.SetActive(true);
                continueText.SetActive(false);
                // Starts the unscaled timer that Update uses for the blink hint; the continue text
                // is hidden until then.
                stepAlignedStart = Time.unscaledTime;
                break;
            case 4:
                EnableTutorialStep(4);
                UITutorial.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Only steps 0 and 1 advance tutorialStep here (0 to 1, then 1 to 2). For step 2 and higher
    /// the number is left unchanged, and a press only resumes normal speed and hides the panel.
    /// </summary>
    public void TutorialButtonPressed()
    {
        switch (tutorialStep)
        {
            case 0:
                tutorialStep = 1;
                UITutorial.SetActive(false);
                // The drop-in animation and coroutine start only when one is not already running,
                // so it is not started twice. Step 0 does not touch time scale.
                if (!GameState.Instance.board.dropInRunning)
                {
                    GameState.Instance.board.anim.SetTrigger("dropIn");
                    StartCoroutine(GameState.Instance.board.DropIn());
                }
                break;
            case 1:
                Time.timeScale = 1;
                tutorialStep = 2;
                UITutorial.SetActive(false);
                break;
            case 2:
                Time.timeScale = 1;
                UITutorial.SetActive(false);
                break;
            case 3:
                Time.timeScale = 1;
                UITutorial.SetActive(false);
                break;
            case 4:
                Time.timeScale = 1;
                UITutorial.SetActive(false);
                break;
            default:
                Time.timeScale = 1;
                UITutorial.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Activates only the index equal to _id. Passing -1 hides every step, which StepNewTrick and
    /// StepCombineTricks use before showing their own panels.
    /// </summary>
    public void EnableTutorialStep(int _id)
    {
        for (int i = 0; i < tutorialSteps.Length; i++)
        {
            if (tutorialSteps[i] != null)
            {
                tutorialSteps[i].SetActive(i == _id);
            }
        }
    }

    public void StepNewTrick()
    {
        // Freezes play until StepNewTrickComplete resumes it at normal speed.
        Time.timeScale = 0;
        EnableTutorialStep(-1);
        UITutorial.SetActive(true);
        stepNewTrick.SetActive(true);
        stepNewTrickPanel.SetActive(true);
    }

    public void StepNewTrickComplete()
    {
        // Marks the trick tutorial done in GameState and hides both new-trick objects.
        GameState.Instance.trickTutorialComplete = true;
        Time.timeScale = 1;
        UITutorial.SetActive(false);
        stepNewTrick.SetActive(false);
        stepNewTrickPanel.SetActive(false);
    }

    public void StepCombineTricks()
    {
        Time.timeScale = 0;
        EnableTutorialStep(-1);
        UITutorial.SetActive(true);
        stepCombineTricks.SetActive(true);
        stepCombineTricksPanel.SetActive(true);
    }

    public void StepCombineTricksComplete()
    {
        // Once this flag is set, OnEnable no longer offers the combine step.
        GameState.Instance.trickCombineTutorialComplete = true;
        Time.timeScale = 1;
        UITutorial.SetActive(false);
        stepCombineTricks.SetActive(false);
        stepCombineTricksPanel.SetActive(false);
    }


    /// <summary>
    /// 中文化
    /// </summary>
    private void OnChinesization()
    {
        // Children are looked up by fixed paths. If any of them is renamed, Find returns null and
        // the GetComponent call on it throws during Start.
        hypeInfo.transform.Find("TextMeshPro Text").GetComponent<TextMeshProUGUI>().text = "快速滑动";

        transform.Find("StepCombineTricks/Text").GetComponent<TextMeshProUGUI>().text = "结合技巧获得额外的分数";
        transform.Find("StepCombineTricks/Text").transform.GetComponent<TextMeshProUGUI>().lineSpacing = 0;

        transform.Find("UITutorial/Step04/ContinueText").GetComponent<TextMeshProUGUI>().text = "(点击继续)";
        transform.Find("UITutorial/Step01/Text").GetComponent<TextMeshProUGUI>().text = "点击开始";
        transform.Find("UITutorial/Step02/Text").GetComponent<TextMeshProUGUI>().text = "轻拍并保持旋转";
        transform.Find("UITutorial/Step03/Text").GetComponent<TextMeshProUGUI>().text = "持续旋转";
        transform.Find("UITutorial/Step04/Text").GetComponent<TextMeshProUGUI>().text = "着陆时，确保你的冲浪板是对齐的";
        transform.Find("UITutorial/Step04/Text").transform.GetComponent<TextMeshProUGUI>().lineSpacing = 0;
        transform.Find("UITutorial/Step05/Text").GetComponent<TextMeshProUGUI>().text = "旋转得越高越好!";

        transform.Find("ScoreHeaderText").GetComponent<TextMeshProUGUI>().text = "分数";
        // Replace keeps the rest of the existing label and swaps only the English word.
        transform.Find("DebugText").GetComponent<TextMeshProUGUI>().text = transform.Find("DebugText").GetComponent<TextMeshProUGUI>().text.Replace("Speed", "速度");
        transform.Find("PickupsText").GetComponent<TextMeshProUGUI>().text = transform.Find("PickupsText").GetComponent<TextMeshProUGUI>().text.Replace("Coins", "金币");
        transform.Find("TrickInfo_OLD/TrickNameImage/Text").GetComponent<TextMeshProUGUI>().text = "外跳转";
        transform.Find("TrickInfo_OLD/TrickMultiplierImage/Text").GetComponent<TextMeshProUGUI>().text = "3倍";
        transform.Find("StepNewTrick/Text").GetComponent<TextMeshProUGUI>().text = "新技巧\n点击按钮使用";
        transform.Find("StepNewTrick/Text").GetComponent<TextMeshProUGUI>().lineSpacing = 0;
    }

    private void OnChinesizationPause()
    {
        // Uses the same path-based lookup, relative to the pause dialogue instead of this object.
        UIPause.transform.Find("BgImage/HeaderText").GetComponent<TextMeshProUGUI>().text = "暂停";
        UIPause.transform.Find("BgImage/InfoText").GetComponent<TextMeshProUGUI>().text = "你想继续还是退出游戏？";
        UIPause.transform.Find("BgImage/ButtonExit/Text").GetComponent<TextMeshProUGUI>().text = "退出";
        UIPause.transform.Find("BgImage/ButtonContinue/Text").GetComponent<TextMeshProUGUI>().text = "继续";
    }
}
