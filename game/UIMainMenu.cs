/*
 * Drives the main menu. Start sets the Chinese labels, hides unused buttons by zero scale, and
 * calls GameState.GoogleSignIn once Google Play services are available, first asking the device to
 * make them available if needed. Each time the menu is enabled it shows urgent news, refreshes the
 * unread badge, may open the rating dialogue and toggles the piñata button. Update handles the
 * Android back key and counts down the piñata timer every frame. The OnShow helpers walk the
 * hierarchy and log what they find.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;
using SA.Android.GMS.Common;

public class UIMainMenu : MonoBehaviour {

	public GameObject buttonDebug;
	public GameObject newsfeedHolder;
	public GameObject newsCountHolder;
	public TextMeshProUGUI newsCountText;

	public TextMeshProUGUI pinataTimerText;
	public GameObject pinataButton;

	public bool newsfeedOn;



	// Use this for initialization
	void Start () {
		//API status
		OnChinesization();

		if (AN_GoogleApiAvailability.IsGooglePlayServicesAvailable() == ConnectionResult.SUCCESS)
		{
			Debug.Log("Google Api avaliable");
			GameState.Instance.GoogleSignIn();
		}
		else
		{
			Debug.Log("Google Api not avaliable on current device, trying to resolve");
			// Resolution is asynchronous: sign-in happens only in the callback when it succeeds,
			// and a failure is just logged.
			AN_GoogleApiAvailability.MakeGooglePlayServicesAvailable(result =>
				{
					if (result.IsSucceeded)
					{
						Debug.Log("Google Api resolved");
						GameState.Instance.GoogleSignIn();
					}
					else
					{
						Debug.Log("Google Api NOT resolved");
					}
				}
			);
		}
		
	}
	
	// Update is called once per frame
	void Update () {

		// The back key passes the current Android activity to a static Java exit method rather
		// than calling Application.Quit.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
			AndroidJavaClass _cls=new AndroidJavaClass("org.roid.sharp.ILBridge");  
			_cls.CallStatic("exit", new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"));
		}

		TimeSpan timeDelta = GameState.Instance.pinataTime - System.DateTime.UtcNow;
        if (timeDelta.TotalSeconds > 0){

			string pinataLastTime = string.Empty;
			// Under an hour, minutes and zero-padded seconds are shown; otherwise hours and
			// minutes, e.g. 1 h 5 min 30 s gives "1时 05分".
			if (timeDelta.Hours < 1)
			{
				pinataLastTime = string.Format("{0}分 {1:D2}秒", timeDelta.Minutes, timeDelta.Seconds);
			}else{
				pinataLastTime = string.Format("{0}时 {1:D2}分", timeDelta.Hours, timeDelta.Minutes);
			}
			pinataTimerText.text = pinataLastTime;
        } else {
            // Once pinataTime is reached or passed, the ready text is shown instead of a
            // countdown.
            pinataTimerText.text = ""+ "准备!";
        }
		
	}

	void OnEnable(){
		// The debug button is active only in development builds.
		buttonDebug.SetActive(Debug.isDebugBuild);

		// Pop up newsfeed if some message is urgent
		if ( TopSkaterNewsfeed.Instance.AreThereShowableUrgents() ){
			TopSkaterNewsfeed.Instance.ShowUrgentBoard();
		}

		UpdateNewsfeedInfo();
		NewsfeedOn( newsfeedOn );

		// The rating prompt opens only when exactly one prize has been won and the rating has
		// never been dismissed.
		if ( GameState.Instance.prizesWonCount == 1 && GameState.Instance.ratingDismissedCount == 0 ){
			GameState.Instance.gameUI.ShowRateUsDialogue();
		}

		pinataButton.SetActive ( GameState.Instance.pinataCount >= 1);
	}

	public void UpdateNewsfeedInfo(){
		// The badge is hidden at zero unread messages; otherwise it shows the count.
		if (TopSkaterNewsfeed.Instance.GetUnreadMessagesCount() > 0){
			newsCountHolder.SetActive ( true );
			newsCountText.text = TopSkaterNewsfeed.Instance.GetUnreadMessagesCount().ToString();
		} else {
			newsCountHolder.SetActive ( false );
		}
	}

	public void NewsfeedOn ( bool _on ){
		// The flag is stored so that OnEnable reapplies the same visibility next time.
		newsfeedOn = _on;
		newsfeedHolder.SetActive (newsfeedOn);
	}

	public void ButtonPlay(){
		SoundManager.Instance.PlayClipAtPoint( SoundManager.Instance.sfx_startPlay, transform.position, pitchVariance.None);
		GameState.Instance.board.Reset();
	}

	public void ButtonNewsfeed(){
		TopSkaterNewsfeed.Instance.ShowBoard();
	}

	public void ButtonRateTest(){
		TopSkaterRate.Instance.ShowPopupOnConditions();
	}

	public void ButtonMoreGamesTest(){
		ElmeMex.CompanyInfo.CompanyInfoManager.Instance.DisplayMoreGamesPage();
	}




	//双语言切换===========
	void OnChinesization(){
		//1、自动售货机
		transform.Find("ButtonVendingMachine/Text").GetComponent<TextMeshProUGUI>().text="自动售货机";
		transform.Find("ButtonVendingMachine/Text (1)").GetComponent<TextMeshProUGUI>().text="获得奖品";

		//2、下一个皮纳塔
		pinataButton.transform.Find("Text").GetComponent<TextMeshProUGUI>().text="下一个皮纳塔";

		//隐藏按键
		//1、排行榜
		transform.Find("ButtonLeaderboards").transform.localScale=Vector3.zero;

		//2、分享到facebook
		transform.Find("ButtonFacebook").transform.localScale=Vector3.zero;

		//3、解锁全部
		transform.Find("ButtonDebugUnlockAll").transform.localScale=Vector3.zero;

		//4、消息按键
		transform.Find("InfoBarImage/ButtonNews").transform.localScale=Vector3.zero;

		// These test and debug elements are hidden the same way, by zero scale.
		transform.Find("ButtonMoreGamesTest").transform.localScale=Vector3.zero;
		transform.Find("ButtonRateTest").transform.localScale=Vector3.zero;
		transform.Find("debugText").transform.localScale=Vector3.zero;
	}


	//遍历及显示所有对象
	void OnShowChild(Transform parent)
	{
        // Depth-first, activates every descendant and logs each parent and child name pair.
        for (int i=0; i<parent.childCount; i++)
        {
            Debug.Log("父对象的名字是"+parent.name+"子对象的名字是"+parent.GetChild(i).name);
            parent.GetChild(i).gameObject.SetActive(true);
            OnShowChild(parent.GetChild(i));
        }    
    }

	//遍历显示图片所有对象
	void OnShowImg(){
		// Logs the parent name, object name and sprite name of each Image found among this menu's
		// active children.
		Image[] images_=transform.GetComponentsInChildren<Image>();
		for(int i=0; i<images_.Length; i++){
			Debug.Log("图片父对象的名字是："+images_[i].transform.parent.name+"图片的名字是："+images_[i].transform.name+"字体是"+images_[i].sprite.name);
		}
	}

	//遍历及显示文字所有对象
	void OnShowText(Transform parent)
	{
		// Logs the parent name, object name and text of each TextMeshProUGUI found among the
		// active children of parent.
		TextMeshProUGUI[] tmps_=parent.GetComponentsInChildren<TextMeshProUGUI>();
		for(int i=0; i<tmps_.Length; i++){
			Debug.Log("字体父对象的名字是："+tmps_[i].transform.parent.name+"字体的名字是："+tmps_[i].transform.name+"字体是"+tmps_[i].text);
		}
	}
}
