/*
 * Runs the timed "save me" offer after a crash. OnEnable resets a countdown and chooses between a
 * paid gem option and a video option. Update drains the timer bar, and when it runs out, the game
 * moves to Pinata or GameOver. SaveMeGems resumes the run if the player has enough gold.
 */
using UnityEngine;
using UnityEngine.UI;
using MCAdsPlugin;
using TMPro;

public class UISaveMe : MonoBehaviour
{
    public Image timerImage;
    public float duration = 4.0f;
    public float timerStart;
    public TextMeshProUGUI infoText;

    public GameObject saveMeVideo;
    public GameObject saveMeGems;
    public TextMeshProUGUI gemsCountText;

    void OnEnable()
    {
        timerImage.fillAmount = 1.0f;
        // Each time the panel is enabled, the countdown restarts and the message is chosen again
        // from the current score.
        timerStart = Time.time;

        if(GameState.Instance.board.score >= GameState.Instance.data.GetLocation(GameState.Instance.data.selectedLocationId).highscore)
        {
            infoText.text = "新的记录!\n继续刷新记录吧!";
        }
        else
        {
            // Shows how many points are needed for the record. Example: highscore 1200 and score
            // 950 show 250.
            infoText.text = "再接再厉吧!\n" +
			                (GameState.Instance.data.GetLocation(GameState.Instance.data.selectedLocationId).highscore - GameState.Instance.board.score) + "分破纪录啊";
        }

        // saveMeCount is both the gem cost and the switch: once it is above 0, the gem option
        // replaces the video option.
        if(GameState.Instance.board.saveMeCount > 0)
        {
            saveMeVideo.SetActive(false);
            saveMeGems.SetActive(true);

            gemsCountText.text = GameState.Instance.board.saveMeCount.ToString();
        }
        else
        {
            saveMeVideo.SetActive(true);
            saveMeGems.SetActive(false);
        }
    }

    public void SaveMeGems()
    {
        // If the gold is enough, the cost is deducted, saved and reported, then the board is
        // revived and play resumes. Otherwise, the not-enough-gems dialogue opens and the run
        // ends.
        if(GameState.Instance.goldCount >= GameState.Instance.board.saveMeCount)
        {
            GameState.Instance.goldCount -= GameState.Instance.board.saveMeCount;
            SkaterGoliath.Instance.SendVirtualCurrencyPurchase(1, GameState.Instance.board.saveMeCount, "save_me_gems", "save_me");

            GameState.Instance.SaveBase();
            GameState.Instance.board.SaveMe();
            GameState.Instance.gameUI.ChangeState(gameState.Game);
        }
        else
        {
            GameState.Instance.gameUI.ShowNotEnoughGemsDialogue();
            this.GetComponent<UIDialogue>().Close();
            GameState.Instance.gameUI.ChangeState(gameState.GameOver);
            SkaterGoliath.Instance.SendMatch();
        }
    }

	void Start()
	{}

	void Update ()
	{
        if(Application.platform == RuntimePlatform.Android)
		if(Input.GetKeyDown(KeyCode.Escape))
		{
            ButtonClose();
		}

        // The fraction of time left: with duration 4 and 1 second passed, (4 − 1) / 4 = 0.75 fills
        // the bar.
        float timerValue = duration - (Time.time - timerStart);
        timerValue /= duration;

        if(timerValue > 0)
        {
            timerImage.fillAmount = timerValue;
        }
        else
        {
            timerImage.fillAmount = 0;
            this.GetComponent<UIDialogue>().Close();

			// A pinata picked up during the run sends the player to the Pinata state instead of
			// straight to GameOver.
			if(GameState.Instance.pickedUpPinata)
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

    public void ButtonClose()
    {
        this.GetComponent<UIDialogue>().Close();

		if(GameState.Instance.pickedUpPinata)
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
