/*
 * Fills in and animates the end-of-run screen. Show reads the finished board's stats and the
 * selected location, and decides which buttons appear (spin or reward, video, performance boost).
 * It then either opens the piñata panel or starts ShowCoroutine, which waits for any interstitial
 * ad, eases the info block and the previously active buttons in one by one, and finally saves.
 * Until the vending tutorial is complete, the tutorial overlay replaces the currency and deck UI.
 * Update maps the Android back key to closing the open dialogue or returning to the main menu.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections;
using TMPro;

public class UIGameOver : MonoBehaviour {

	// COMPONENTS
	public TextMeshProUGUI levelNameText;
	public TextMeshProUGUI scoreText;
	public TextMeshProUGUI bestScoreText;

	public TextMeshProUGUI jumpsText;
	public TextMeshProUGUI heightText;
	public TextMeshProUGUI flipsText;
	public TextMeshProUGUI streakText;
	public TextMeshProUGUI coinsBonusText;
	public TextMeshProUGUI coinsText;
	public TextMeshProUGUI vendingText;
	public TextMeshProUGUI trainingText;
	public TextMeshProUGUI adValueText;
	public GameObject buttonSpinNow;
	public TextMeshProUGUI buttonSpinNowText;
	public GameObject buttonTrainNow;
	public GameObject buttonViewVideo;
	public GameObject infoHolder;
	public GameObject[] buttons;
	public GameObject newRecord;
	public GameObject performanceBoostButton;
	public GameObject UIPerformanceBoost;

	//PERFORMANCE BOOST
	public Image heightUpgradeFill;
	public Image heightUpgradeSlot;
	public Image accelerationUpgradeFill;
	public Image accelerationUpgradeSlot;
	public Image techniqueTrainFill;
	public Image techniqueUpgradeSlot;
	public Image coincentrationTrainFill;
	public Image coincentrationUpgradeSlot;
	public Color goldColor;
	public Color greyColor;

	public GameObject[] vendingTutorial;

	public GameObject vendingTutorialText;



	public void Show()
	{
		GameState.Instance.gameUI.UIDeck.GetComponent<UIDeck>().Show();
		UIPerformanceBoost.SetActive(false);

		TutorialEnabled(false);

		// The location is looked up by the selected id, and its highscore is read again below, so
		// the best score shown is whatever the location holds after this run.
		Data.Location level = GameState.Instance.data.GetLocation(GameState.Instance.data.selectedLocationId);
		levelNameText.text = level.name;

		scoreText.text = ""+GameState.Instance.board.score;

		bestScoreText.text = GameState.Instance.data.GetLocation(GameState.Instance.data.selectedLocationId).highscore.ToString();

		newRecord.SetActive (GameState.Instance.board.newBestScore);
		// The boost button appears only when there is no new record and performanceBoostTimer has
		// run down to zero or below; Refresh repeats this rule.
		performanceBoostButton.SetActive (false);
		if (!newRecord.activeSelf && GameState.Instance.performanceBoostTimer <= 0) {
			performanceBoostButton.SetActive (true);
		}

		jumpsText.text = GameState.Instance.board.jumpCount.ToString();
		heightText.text = GameState.Instance.board.maxHeight.ToString("F1") + "米";
		flipsText.text = GameState.Instance.board.flipCount.ToString();
		streakText.text = GameState.Instance.board.longestStreak.ToString();


		// One bonus coin per full 300 points, e.g. a score of 1250 gives 1250/300 = 4.17, shown as
		// +4.
		coinsBonusText.text = "+"+Mathf.FloorToInt(GameState.Instance.board.score/300f);
		coinsText.text = "+"+GameState.Instance.board.pickups;

		int optionsAvailable = 0;

		// Can spin?
		int coinsAfterSpin = GameState.Instance.coinsCount - GameState.Instance.GetSpinCost();
		TimeSpan timeDelta = GameState.Instance.freeSpinTime - System.DateTime.UtcNow;
		// A spin counts as available if the coins cover its cost or the free-spin time has passed.
		// Otherwise the shortfall is shown, e.g. 40 coins against a cost of 100 gives -60,
		// displayed as 60. The spin button is shown in both branches; only its label differs.
		if ( coinsAfterSpin >= 0 || timeDelta.TotalSeconds <= 0 ) {
			vendingText.color = goldColor;
			vendingText.text = string.Empty;
			buttonSpinNow.SetActive (true);
			buttonSpinNowText.text = "旋转可用!";
			optionsAvailable++;
		} else {
			vendingText.color = Color.white;
			vendingText.text = Mathf.Abs(coinsAfterSpin) + " 下次金币奖励";
			buttonSpinNow.SetActive (true);
			buttonSpinNowText.text = "获得奖励!";
		}


		//SET BUTTONS+++++++++++++++++++++++++++++
		trainingText.enabled = false;
		buttonTrainNow.SetActive ( false );

		// The video button shows the current ad value while optionsAvailable is below 2; only the
		// spin check above increments it.
		if ( optionsAvailable < 2 ){
			buttonViewVideo.SetActive (true);
			adValueText.text = "+ "+ GameState.Instance.currentAdValue + " 金币";
		} else {
			buttonViewVideo.SetActive (false);
		}

		// A picked-up piñata takes over this run: its panel opens, and the intro animation,
		// tutorial and rating prompt are all skipped.
		if ( GameState.Instance.pickedUpPinata ){
			GameState.Instance.gameUI.UIPinata.SetActive(true);
		} else {
			StartCoroutine(ShowCoroutine());
			//====================
			//Tutorial
			if ( !GameState.Instance.vendingTutorialComplete ){
				GameState.Instance.gameUI.UICurrency.SetActive(false);
				GameState.Instance.gameUI.UIDeck.GetComponent<UIDeck>().Hide();
				vendingTutorialText.SetActive(false);
				TutorialEnabled(true);
			} else {
				// A new best score opens the rating dialogue directly, without touching the run
				// counter.
				if ( GameState.Instance.board.newBestScore ){
					GameState.Instance.gameUI.ShowRateUsDialogue();
				} else {
					// Counts runs without a new best score; the rating dialogue opens only on the
					// run where the counter equals exactly 5.
					GameState.Instance.noHighscoreGameplayRuns++;
					if ( GameState.Instance.noHighscoreGameplayRuns == 5 ){
						GameState.Instance.gameUI.ShowRateUsDialogue();
					}
				}

			}
			//====================
		}

		// Zero scale hides these two children without changing their active state, which the code
		// above still sets.
		transform.Find("ButtonPerformanceBoost").transform.localScale = Vector3.zero;
		transform.Find("ButtonViewVideo").transform.localScale = Vector3.zero;


		//切换为简体中文
		OnChinesization();

	}

	public void Refresh(){
		performanceBoostButton.SetActive (false);
		if (!newRecord.activeSelf && GameState.Instance.performanceBoostTimer <= 0) {
			performanceBoostButton.SetActive (true);
		}
	}

	/// <summary>
	/// Polls every frame until the interstitial ad is no longer showing, so the animation plays
	/// after it.
	/// </summary>
	IEnumerator ShowCoroutine(){

		while(GameState.Instance.interstitialsPlacement.IsShowing()){
			yield return null;
		}

		infoHolder.SetActive(false);
		infoHolder.transform.localScale = Vector3.one;
		// Records which buttons were active, resets their scale and hides them all, so that only
		// the recorded ones are eased in below.
		bool[] activeState = new bool[buttons.Length];
		for ( int i=0; i<buttons.Length; i++){
			activeState[i] = buttons[i].activeSelf;
			buttons[i].transform.localScale = Vector3.one;
			buttons[i].SetActive(false);
		}

		yield return StartCoroutine( GameState.Instance.EaseIn(infoHolder, 0.2f));

		float buttonIntervalTime = 0.05f;

		// Buttons ease in in array order, 0.05 s of unscaled time apart, skipping those that were
		// hidden. Unscaled time keeps this timing independent of Time.timeScale.
		for ( int i=0; i<buttons.Length; i++){
			if (activeState[i]) {
				float startTime = Time.unscaledTime;
				while ( Time.unscaledTime - startTime <= buttonIntervalTime ){
					yield return null;
				}
				StartCoroutine( GameState.Instance.EaseIn(buttons[i], 0.15f));
			}
		}
		if ( !GameState.Instance.vendingTutorialComplete) {
			StartCoroutine( GameState.Instance.EaseIn(vendingTutorialText, 0.15f, 0.2f));
		}

		// Waits buttons.Length × 0.15 s after the last button starts before saving, e.g. 6 buttons
		// gives 0.9 s.
		float initTime = Time.unscaledTime;
		while ( Time.unscaledTime - initTime <= buttons.Length * 0.15f ){
			yield return null;
		}

		GameState.Instance.SaveBase();

	}

	/// <summary>
	/// Shows or hides every vending tutorial object together.
	/// </summary>
	void TutorialEnabled ( bool _enabled ){
		for ( int i=0; i<vendingTutorial.Length; i++){
			vendingTutorial[i].SetActive ( _enabled );
		}
	}

	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

		// Each back press handles one layer. It closes the boost dialogue first (and restores the
		// deck), else closes the help-points dialogue, else returns to the main menu.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
			if ( UIPerformanceBoost.activeSelf ){
				UIPerformanceBoost.GetComponent<UIDialogue>().Close();
				ButtonPerformanceBoostClose();
				return;
			}
			if ( GameState.Instance.gameUI.UIHelpPoints.activeSelf ){
				GameState.Instance.gameUI.UIHelpPoints.GetComponent<UIDialogue>().Close();
				return;
			}
			GameState.Instance.gameUI.ChangeState( gameState.MainMenu);
		}

	}

	/// <summary>
	/// Restores the normal time scale and clears the board, pickups and piñata; this method does
	/// not change the UI state itself.
	/// </summary>
	public void MainMenuButton(){
		Time.timeScale = 1.0f;
		GameState.Instance.board.Reset();
		GameState.Instance.ClearPickups();
		GameState.Instance.board.ClearPinata();
	}

	public void ButtonHelpPoints(){
		GameState.Instance.gameUI.ShowHelpPointsDialogue();
	}

	public void ButtonPerformanceBoost(){
		Data.Board boardData = GameState.Instance.data.GetBoard(GameState.Instance.data.selectedBoardId);
		Data.Character characterData = GameState.Instance.data.GetCharacter(GameState.Instance.data.selectedCharacterId);

		// Each stat ranges from 0 to 10 and maps to a fill of 0–1, with the slot moved 43 units
		// per level, e.g. height 4 gives fill 0.4 and x = 172.
		heightUpgradeFill.fillAmount = boardData.height / 10f;
		heightUpgradeSlot.GetComponent<RectTransform>().anchoredPosition = new Vector2(boardData.height*43.0f, 0);

		accelerationUpgradeFill.fillAmount = boardData.acceleration / 10f;
		accelerationUpgradeSlot.GetComponent<RectTransform>().anchoredPosition = new Vector2(boardData.acceleration*43.0f, 0);

		techniqueTrainFill.fillAmount = characterData.technique / 10f;
		techniqueUpgradeSlot.GetComponent<RectTransform>().anchoredPosition = new Vector2(characterData.technique*43.0f, 0);

		coincentrationTrainFill.fillAmount = characterData.coincentration / 10f;
		coincentrationUpgradeSlot.GetComponent<RectTransform>().anchoredPosition = new Vector2(characterData.coincentration*43.0f, 0);

		UIPerformanceBoost.GetComponent<UIDialogue>().Show();
		GameState.Instance.gameUI.UIDeck.GetComponent<UIDeck>().Hide();
	}

	/// <summary>
	/// Only reshows the deck; the dialogue itself is closed through UIDialogue, as Update does
	/// before calling this.
	/// </summary>
	public void ButtonPerformanceBoostClose(){
		GameState.Instance.gameUI.UIDeck.GetComponent<UIDeck>().Show();
	}

	public void ButtonPlay(){
		GameState.Instance.board.Reset();
	}

	public void ButtonVending(){
		// Marks the tutorial done, so the next Show skips the overlay and goes to the rating
		// logic.
		GameState.Instance.vendingTutorialComplete = true;
	}



	//切换简体中文===============
	void OnChinesization(){
		//1、总分
		transform.Find("InfoHolder/ScoreLabelText").GetComponent<TextMeshProUGUI>().text="总分:";

		//2、最高分
		transform.Find("InfoHolder/BestScoreText").GetComponent<TextMeshProUGUI>().text="最高分:";

		//3、良好表现的奖励
		transform.Find("InfoHolder/CoinsStats/CoinsBonusText").GetComponent<TextMeshProUGUI>().text="良好表现的奖励:";

		//4、收集
		transform.Find("InfoHolder/CoinsStats/CoinsCollectedText").GetComponent<TextMeshProUGUI>().text="收集:";

		//5、等级结果
		transform.Find("InfoHolder/ResultsLabelText").GetComponent<TextMeshProUGUI>().text="等级结果:";

		//6、跳跃，最高点，360，持续时间
		transform.Find("InfoHolder/StatsImage/StatsText").GetComponent<TextMeshProUGUI>().text = string.Format("{0}\n{1}\n{2}\n{3}", "跳跃", "最高点", "360°翻转", "持续时间");
		// The four stat labels share one text object, one per line via \n, and this spacing
		// spreads them apart.
		transform.Find("InfoHolder/StatsImage/StatsText").GetComponent<TextMeshProUGUI>().lineSpacing = 15f;

		//7、自动售货机
		transform.Find("ButtonSpinNow/Text (1)").GetComponent<TextMeshProUGUI>().text="自动售货机";

		//8、获得免费奖品
		transform.Find("StepVending/VendingTutorialText").GetComponent<TextMeshProUGUI>().text="免费奖品!";

		// Moves the best-score label to x = 190 while keeping its current y.
		transform.Find("InfoHolder/BestScoreText").transform.localPosition = new Vector3(190, transform.Find("InfoHolder/BestScoreText").transform.localPosition.y);
    }

	/// <summary>
	/// Waits three seconds, then logs the best-score label's x position.
	/// </summary>
	private IEnumerator OnSetMaxGradePos(){
		yield return new WaitForSeconds(3);
		Debug.Log("最高分的位置是："+transform.Find("InfoHolder/BestScoreText").transform.localPosition.x);
	}
}
