/*
 * A singleton MonoBehaviour that ties the run together. Awake first resets the tuning values, then
 * loads Data and the base values; LoadBase uses each field's current value as its default, so
 * saved tuning overrides Reset and missing keys keep Reset's values. Start sizes the screen,
 * builds the location and connects billing; Update runs the performance boost timer and completes
 * character trainings. SaveBase writes every base value, the timestamps and the tuning fields
 * through reflection, then calls data.Save. It runs after trainings, purchases, rewarded ads,
 * rating dismissals, pause and quit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using LocalNotifications;
using MCAdsPlugin;
using SA.Android.GMS.Auth;
using SA.Android.Vending.Billing;
using UnityEngine;

/// <summary>
/// The game's global state: the catalogue (Data), the wallets, timers and settings that are saved
/// as the base values, the ads, purchases and notifications, and the tuning values of the run.
/// </summary>
public class GameState : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the most recently awakened GameState wins.
    /// </summary>
    public static GameState Instance;

    /// <summary>
    /// Static, so the state outlives this object; Awake puts both back to Start, and
    /// ChangeGameState updates only currentGameState.
    /// </summary>
    public static gameState currentGameState = gameState.Start;
    public static gameState previousGameState = gameState.Start;

    public static string prefabsPath = "Prefabs/";
    public static string locationIconsPath = "Sprites/Locations/";
    public static string trickIconsPath = "Sprites/Tricks/";
    public static string animationControllerPath = "Animations/";
    /// <summary>
    /// Screen pixels per canvas unit; the canvas is laid out for a height of 1920.
    /// </summary>
    public static float screenScale = 1f;

    /// <summary>
    /// Returned by GetSpinCost.
    /// </summary>
    private const int SpinCost = 100;
    /// <summary>
    /// Also gives the boost timer its seconds: 15 × 60 = 900.
    /// </summary>
    private const int BoostMinutes = 15;

    // Scene links
    public GameUI gameUI;
    public UIGame uiGame;
    public Board board;
    public GameObject environment;
    public GameObject clouds;
    public Camera mainCamera;
    public AudioSource music;
    public Pickup pickupPrefab;
    public LayerMask playerMask;

    /// <summary>
    /// Replaced in Awake by a new Data, so any value set in the inspector is discarded.
    /// </summary>
    public Data data;
    public AdPlacement rewardedPlacement;
    public AdPlacement interstitialsPlacement;
    /// <summary>
    /// Set by ShowAd and read by RewardedAdFinished to pick the reward; it keeps its value after
    /// the ad.
    /// </summary>
    public adType currentAdType = adType.None;

    // Base values, saved by SaveBase
    public int coinsCount;
    public int goldCount;
    /// <summary>
    /// Defaults to 25 on first load; GenerateNewAdValue keeps it between 25 and 50 in steps of 5.
    /// </summary>
    public int currentAdValue;
    /// <summary>
    /// Held only in memory, not saved; the DoubleUp reward adds the amount of the latest Coins
    /// reward.
    /// </summary>
    public int previousAdValue;
    public int spinCount;
    public int prizesWonCount;
    /// <summary>
    /// Three distinct digits from 1 to 3, built in LoadBase; 0 means no order has been made yet.
    /// </summary>
    public int prizesOrder;
    public int repeatableCounter;
    public int pinataCount;
    public bool pickedUpPinata;
    public DateTime freeSpinTime;
    public DateTime pinataTime;
    /// <summary>
    /// Seconds of boost left, recomputed every frame from performanceBoostEnd; only the end time is
    /// saved.
    /// </summary>
    public float performanceBoostTimer;
    private DateTime performanceBoostEnd;
    public bool rated;
    public bool ratingShown;
    public int ratingDismissedCount;
    /// <summary>
    /// Time the rating prompt may come back; RatingDismissed pushes it MinimumDaysInterval days
    /// ahead.
    /// </summary>
    public DateTime ratingDate;
    public int gamesPlayed;
    public int noHighscoreGameplayRuns;
    /// <summary>
    /// -1 is also LoadBase's default when nothing is saved.
    /// </summary>
    public int userConsent = -1;
    public bool soundOn = true;
    public bool musicOn = true;
    public bool leftHanded;
    public bool rimLightOn = true;
    public bool tutorialComplete;
    public bool trickTutorialComplete;
    public bool trickCombineTutorialComplete;
    public bool vendingTutorialComplete;
    /// <summary>
    /// Set only by GoogleSignIn and not saved; it gates cloud loading and achievement reports.
    /// </summary>
    public bool syncProgress;

    // Tuning values of the run, edited by the debug menu
    public float boardRotationSpeed, maxBoardRotationSpeed, boardRotationGrowth;
    /// <summary>
    /// Every tuning field is named in tuningNames, so SaveBase and LoadBase save and restore it.
    /// </summary>
    public float highLandingAngleThreshold, lowLandingAngleThreshold;
    public float gameSpeed;
    public float lowInertiaHeight, lowInertiaSpeed, highInertiaSpeed, inertiaSpeedPercentage;
    public float inertiaDuration, maxInertiaDuration, initialInertiaSpeed, initialInertiaDuration;
    public float cameraOffset, cameraZoom;
    public int cameraFov, cameraMode;
    public float speedUpPercentage, speedDownPercentage, speedUpValue, speedDownValue;
    public float trickRotationSpeedChange, inertiaSpeedChange, maxEdgeTrickDistance, trickPercentageDifference;
    public bool keepSpeed, slowmotionOn, landingAnimationOn, wobbleOn, tricksOn, environmentOn, cloudsOn;
    public int boardSpeedMin, boardSpeedMax, boardSpeedInitial;
    public int trickButtonPos, zMechanics;
    public bool ragdollAnimations, ignoreFingerOnLanding;

    /// <summary>
    /// Each name must match a public instance field of GameState exactly and hold a float, int or
    /// bool; otherwise GetField returns null and saving and loading throw.
    /// </summary>
    private static readonly string[] tuningNames =
    {
        "boardRotationSpeed", "maxBoardRotationSpeed", "boardRotationGrowth", "highLandingAngleThreshold",
        "lowLandingAngleThreshold", "gameSpeed", "lowInertiaHeight", "lowInertiaSpeed", "highInertiaSpeed",
        "inertiaSpeedPercentage", "inertiaDuration", "maxInertiaDuration", "initialInertiaSpeed",
        "initialInertiaDuration", "cameraOffset", "cameraZoom", "cameraFov", "cameraMode", "speedUpPercentage",
        "speedDownPercentage", "speedUpValue", "speedDownValue", "trickRotationSpeedChange", "inertiaSpeedChange",
        "maxEdgeTrickDistance", "trickPercentageDifference", "keepSpeed", "slowmotionOn", "landingAnimationOn",
        "wobbleOn", "tricksOn", "environmentOn", "cloudsOn", "boardSpeedMin", "boardSpeedMax", "boardSpeedInitial",
        "trickButtonPos", "zMechanics", "ragdollAnimations", "ignoreFingerOnLanding"
    };

    /// <summary>
    /// Pool reused by SpawnPickup; ClearPickups deactivates the pickups but keeps them here.
    /// </summary>
    private readonly List<Pickup> pickups = new List<Pickup>();
    private GameObject locationModel;
    private Coroutine musicFade;

    void Awake()
    {
        Instance = this;
        currentGameState = gameState.Start;
        previousGameState = gameState.Start;
        // Must run before LoadBase, whose defaults for the tuning fields are the values set here.
        Reset();
        data = new Data();
        data.LoadData();
        LoadBase();
        rewardedPlacement = new AdPlacement("rewarded");
        rewardedPlacement.Finished += RewardedAdFinished;
        // Opens the no-ads view in the video ad UI when the rewarded placement has nothing to
        // show.
        rewardedPlacement.NoAd += _placement => gameUI.UIVideoAd.GetComponent<UIVideoAd>().ShowNoAds();
        interstitialsPlacement = new AdPlacement("interstitial");
    }

    void Start()
    {
        // The layout height is 1920, so a 1080-pixel-high screen gives 0.5625.
        screenScale = Screen.height / 1920f;
        LoadEnvironment();
        // The callback hands the store's products to Data so it can show localised prices.
        AN_Billing.Connect(products => data.InitLocalisedPrices(products));
        gameUI.UILoadingScreen.SetActive(false);
        gameUI.ChangeState(gameState.MainMenu);
        mainCamera.GetComponent<MainCamera>().InitMenu();
    }

    void Update()
    {
        // Clamped at 0 and based on the wall clock, so a boost keeps running while the app is
        // closed.
        float boostLeft = Mathf.Max(0f, (float)(performanceBoostEnd - DateTime.UtcNow).TotalSeconds);
        // Fires once: on the first frame the timer reaches 0 it is set to 0, so the next frame
        // fails the test. After a restart the timer starts at 0, so a boost that ran out while the
        // app was closed sends no notification.
        if (performanceBoostTimer > 0 && boostLeft <= 0)
        {
            gameUI.ShowPerformanceBoostFinishedNotification();
        }
        performanceBoostTimer = boostLeft;

        foreach (Data.Character character in data.characters)
        {
            // A training is complete once its end time has passed; trainingOn is cleared below, so
            // each training finishes only once.
            if (character.trainingOn && character.trainingTime <= DateTime.UtcNow)
            {
                string alertText;
                // Skill 0 raises technique; any other value raises coincentration.
                if (character.trainedSkill == 0)
                {
                    character.technique++;
                    alertText = "风格提升 " + character.name.ToUpper() + " 已完成!";
                }
                else
                {
                    character.coincentration++;
                    alertText = "赚钱提升 " + character.name.ToUpper() + " 已完成!";
                }
                character.upgrades++;
                character.trainingOn = false;
                // Saves once for each character that finishes, so several trainings ending
                // together save several times.
                SaveBase();
                CheckAchievements();
                gameUI.ShowTrainingFinishedNotification(alertText);
            }
        }
    }

    public void ChangeGameState(gameState _state)
    {
        currentGameState = _state;
        // Only GameOver reaches the board; all other states are just stored.
        if (_state == gameState.GameOver)
        {
            board.EndRun();
        }
    }

    #region Base values

    public void SaveBase()
    {
        EncryptedPlayerPrefs.SetInt("coins", coinsCount);
        EncryptedPlayerPrefs.SetInt("gold", goldCount);
        EncryptedPlayerPrefs.SetInt("adValue", currentAdValue);
        EncryptedPlayerPrefs.SetInt("spinCount", spinCount);
        EncryptedPlayerPrefs.SetInt("prizesWonCount", prizesWonCount);
        EncryptedPlayerPrefs.SetInt("prizesOrder", prizesOrder);
        EncryptedPlayerPrefs.SetInt("repeatableCounter", repeatableCounter);
        EncryptedPlayerPrefs.SetInt("pinataCount", pinataCount);
        EncryptedPlayerPrefs.SetInt("rated", rated ? 1 : 0);
        EncryptedPlayerPrefs.SetInt("ratingDismissedCount", ratingDismissedCount);
        EncryptedPlayerPrefs.SetInt("gamesPlayed", gamesPlayed);
        EncryptedPlayerPrefs.SetInt("noHighscoreGameplayRuns", noHighscoreGameplayRuns);
        EncryptedPlayerPrefs.SetInt("userConsent", userConsent);
        EncryptedPlayerPrefs.SetInt("soundOn", soundOn ? 1 : 0);
        EncryptedPlayerPrefs.SetInt("musicOn", musicOn ? 1 : 0);
        EncryptedPlayerPrefs.SetInt("leftHanded", leftHanded ? 1 : 0);
        EncryptedPlayerPrefs.SetInt("tutorialComplete", tutorialComplete ? 1 : 0);
        EncryptedPlayerPrefs.SetInt("trickTutorialComplete", trickTutorialComplete ? 1 : 0);
        EncryptedPlayerPrefs.SetInt("trickCombineTutorialComplete", trickCombineTutorialComplete ? 1 : 0);
        EncryptedPlayerPrefs.SetInt("vendingTutorialComplete", vendingTutorialComplete ? 1 : 0);
        WriteTimestamp("freeSpin", freeSpinTime);
        WriteTimestamp("pinataTime", pinataTime);
        WriteTimestamp("ratingDate", ratingDate);
        WriteTimestamp("boostEnd", performanceBoostEnd);
        // Tuning fields are read through reflection: floats are stored as floats, bools as 1 or 0,
        // and anything else is unboxed as an int.
        foreach (string name in tuningNames)
        {
            object value = typeof(GameState).GetField(name).GetValue(this);
            if (value is float)
                EncryptedPlayerPrefs.SetFloat(name, (float)value);
            else
                EncryptedPlayerPrefs.SetInt(name, value is bool ? ((bool)value ? 1 : 0) : (int)value);
        }
        // Data is saved last, after all base values are written.
        data.Save();
    }

    private void LoadBase()
    {
        coinsCount = EncryptedPlayerPrefs.GetInt("coins", 0);
        goldCount = EncryptedPlayerPrefs.GetInt("gold", 0);
        currentAdValue = EncryptedPlayerPrefs.GetInt("adValue", 25);
        spinCount = EncryptedPlayerPrefs.GetInt("spinCount", 0);
        prizesWonCount = EncryptedPlayerPrefs.GetInt("prizesWonCount", 0);
        prizesOrder = EncryptedPlayerPrefs.GetInt("prizesOrder", 0);
        // Builds the order on first load. Example: picks 1, 1, 0 take 2 from [1,2,3], then 3 from
        // [1,3], then 1 from [1], giving 231. It is only stored at the next SaveBase.
        if (prizesOrder == 0)
        {
            // The first three paid prizes: 1 trick, 2 character, 3 location, in a random order.
            List<int> order = new List<int> { 1, 2, 3 };
            for (int i = 0; i < 3; i++)
            {
                // The int Range excludes its upper bound, so pick is always a valid index into the
                // shrinking list.
                int pick = UnityEngine.Random.Range(0, order.Count);
                prizesOrder = prizesOrder * 10 + order[pick];
                order.RemoveAt(pick);
            }
        }
        repeatableCounter = EncryptedPlayerPrefs.GetInt("repeatableCounter", 0);
        pinataCount = EncryptedPlayerPrefs.GetInt("pinataCount", 0);
        rated = EncryptedPlayerPrefs.GetInt("rated", 0) == 1;
        ratingDismissedCount = EncryptedPlayerPrefs.GetInt("ratingDismissedCount", 0);
        gamesPlayed = EncryptedPlayerPrefs.GetInt("gamesPlayed", 0);
        noHighscoreGameplayRuns = EncryptedPlayerPrefs.GetInt("noHighscoreGameplayRuns", 0);
        userConsent = EncryptedPlayerPrefs.GetInt("userConsent", -1);
        soundOn = EncryptedPlayerPrefs.GetInt("soundOn", 1) == 1;
        musicOn = EncryptedPlayerPrefs.GetInt("musicOn", 1) == 1;
        leftHanded = EncryptedPlayerPrefs.GetInt("leftHanded", 0) == 1;
        tutorialComplete = EncryptedPlayerPrefs.GetInt("tutorialComplete", 0) == 1;
        trickTutorialComplete = EncryptedPlayerPrefs.GetInt("trickTutorialComplete", 0) == 1;
        trickCombineTutorialComplete = EncryptedPlayerPrefs.GetInt("trickCombineTutorialComplete", 0) == 1;
        vendingTutorialComplete = EncryptedPlayerPrefs.GetInt("vendingTutorialComplete", 0) == 1;
        // Timestamps that are missing or fail the check default to now.
        freeSpinTime = ReadTimestamp("freeSpin", DateTime.UtcNow);
        pinataTime = ReadTimestamp("pinataTime", DateTime.UtcNow);
        ratingDate = ReadTimestamp("ratingDate", DateTime.UtcNow);
        performanceBoostEnd = ReadTimestamp("boostEnd", DateTime.UtcNow);
        // The current value, set by Reset, is the default, so a tuning key that is not saved keeps
        // its Reset value.
        foreach (string name in tuningNames)
        {
            System.Reflection.FieldInfo field = typeof(GameState).GetField(name);
            object value = field.GetValue(this);
            if (value is float)
                field.SetValue(this, EncryptedPlayerPrefs.GetFloat(name, (float)value));
            else if (value is bool)
                field.SetValue(this, EncryptedPlayerPrefs.GetInt(name, (bool)value ? 1 : 0) == 1);
            else
                field.SetValue(this, EncryptedPlayerPrefs.GetInt(name, (int)value));
        }
    }

    /// <summary>
    /// Progress from the cloud, which needs the player signed in.
    /// </summary>
    public void LoadBaseCloud()
    {
        // Does nothing unless GoogleSignIn has succeeded in this session.
        if (!syncProgress)
        {
            return;
        }
        data.LoadCloudData();
    }

    public void WriteTimestamp(string _key, DateTime _time)
    {
        // ToBinary keeps the DateTime's Kind along with its ticks, so FromBinary rebuilds the same
        // value.
        EncryptedPlayerPrefs.SetString(_key, _time.ToBinary().ToString(CultureInfo.InvariantCulture));
    }

    public DateTime ReadTimestamp(string _key, DateTime _defaultTime)
    {
        string binary = EncryptedPlayerPrefs.GetString(_key, null);
        // Null means the entry is missing or failed the integrity check; values written by
        // WriteTimestamp always parse.
        if (binary == null)
        {
            return _defaultTime;
        }
        return DateTime.FromBinary(long.Parse(binary, CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Unity's messages when the app goes to the background and when it quits: what changed since
    /// the last save is saved.
    /// </summary>
    void OnApplicationPause(bool _pause)
    {
        // Only the move to the background saves; resuming does nothing.
        if (_pause)
        {
            SaveBase();
        }
    }

    void OnApplicationQuit()
    {
        SaveBase();
    }

    #endregion

    #region Services

    public void GoogleSignIn()
    {
        AN_GoogleSignIn.SignIn(result =>
        {
            // A failed sign-in turns sync off, which also stops achievement reports and cloud
            // loading.
            syncProgress = result.IsSucceeded;
            Debug.Log(syncProgress ? "Signed in" : "Not signed in");
        });
    }

    /// <summary>
    /// Reports the upgrade count to the games service, which keeps the achievements of a signed-in
    /// player.
    /// </summary>
    public void CheckAchievements()
    {
        if (!syncProgress)
        {
            return;
        }
        // The total of upgrades over all characters is reported; for example, 3 and 2 report 5.
        int upgrades = 0;
        foreach (Data.Character character in data.characters)
        {
            upgrades += character.upgrades;
        }
        AN_GoogleSignIn.ReportProgress("upgrades", upgrades);
    }

    public void PurchaseItem(string _iap_id)
    {
        AN_Billing.Purchase(_iap_id, result =>
        {
            if (!result.IsSucceeded)
            {
                gameUI.ShowPurchaseDialogue("购买失败", "购买没有完成。", true);
                return;
            }
            // The product id is looked up among characters, locations and boards, and every
            // matching item is unlocked.
            if (data.GetCharacter(_iap_id) != null) data.GetCharacter(_iap_id).unlocked = true;
            if (data.GetLocation(_iap_id) != null) data.GetLocation(_iap_id).unlocked = true;
            if (data.GetBoard(_iap_id) != null) data.GetBoard(_iap_id).unlocked = true;
            // The unlock is saved before the UI is refreshed.
            SaveBase();
            gameUI.UIMap.GetComponent<UIMap>().UpdateItemsInfo();
            gameUI.UICharacter.GetComponent<UICharacter>().UpdateItems(true);
            SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_purchaseComplete, transform.position);
            gameUI.ShowPurchaseDialogue("购买成功", "已解锁!", true);
        });
    }

    /// <summary>
    /// id 0: the free daily prize, id 1: the next pinata.
    /// </summary>
    public void SetUpNotification(int _id, int _minutes)
    {
        // Any id other than 0 gets the pinata text.
        string text = _id == 0 ? "每日奖励已准备好!" : "下一个皮纳塔已准备好!";
        // The time is in UTC, the given number of minutes from now.
        NotificationCenter.Schedule(_id, text, DateTime.UtcNow.AddMinutes(_minutes));
    }

    public void RatingDismissed()
    {
        ratingDismissedCount++;
        // The prompt is held back for the settings' minimum interval, counted from now.
        ratingDate = DateTime.UtcNow.AddDays(TopSkaterRate.Instance.settings.MinimumDaysInterval);
        SaveBase();
    }

    #endregion

    #region Ads and coins

    public int GetSpinCost()
    {
        return SpinCost;
    }

    public void GenerateNewAdValue()
    {
        // The int Range returns 5 to 10, so the value is 25 to 50; a roll of 7 gives 35.
        currentAdValue = UnityEngine.Random.Range(5, 11) * 5;
    }

    public void ShowAd(int _adType)
    {
        currentAdType = (adType)_adType;
        // The ad UI opens whether or not an ad is ready; Show is only called when the placement
        // reports ready.
        gameUI.UIVideoAd.GetComponent<UIVideoAd>().ShowAd(currentAdType);
        if (rewardedPlacement.IsReady())
        {
            rewardedPlacement.Show();
        }
    }

    /// <summary>
    /// Subscribed in Awake; the reward depends on currentAdType as set by the last ShowAd.
    /// </summary>
    private void RewardedAdFinished(string _placement)
    {
        UIVideoAd videoAd = gameUI.UIVideoAd.GetComponent<UIVideoAd>();
        switch (currentAdType)
        {
            case adType.Coins:
                // Example: a value of 35 adds 35 coins and stays in previousAdValue, and a new
                // value is drawn for the next ad; the post-ad view shows both.
                previousAdValue = currentAdValue;
                coinsCount += previousAdValue;
                GenerateNewAdValue();
                videoAd.ShowPostAd(previousAdValue, currentAdValue);
                break;
            case adType.DoubleUp:
                // Adds the last Coins reward again, doubling it.
                coinsCount += previousAdValue;
                videoAd.ShowDoubleUpPostAd(previousAdValue);
                break;
            case adType.BoostPerformance:
                // The end time drives Update; the timer is set to 900 so it reads right at once.
                performanceBoostEnd = DateTime.UtcNow.AddMinutes(BoostMinutes);
                performanceBoostTimer = BoostMinutes * 60f;
                videoAd.HideAd();
                gameUI.ShowPerformanceBoostNotification();
                break;
            case adType.SaveMe:
                videoAd.HideAd();
                board.SaveMe();
                gameUI.ChangeState(gameState.Game);
                break;
            case adType.FinishTraining:
                videoAd.HideAd();
                gameUI.UICharacter.GetComponent<UICharacter>().FinishTrainingAdFinished();
                break;
            default:
                videoAd.HideAd();
                break;
        }
        // Every reward, including the default case, is saved here.
        SaveBase();
    }

    #endregion

    #region World

    /// <summary>
    /// Puts the selected location's model into the environment.
    /// </summary>
    public void LoadEnvironment()
    {
        if (locationModel != null)
        {
            // Destroyed at once so that only one location model is ever under the environment.
            DestroyImmediate(locationModel);
        }
        Data.Location location = data.GetLocation(data.selectedLocationId);
        // The prefab comes from the Resources path prefabsPath plus the location's prefab name,
        // and is placed under environment with its local transform kept.
        locationModel = Instantiate(Resources.Load(prefabsPath + location.prefab_name), environment.transform, false) as GameObject;
        locationModel.SetActive(true);
    }

    public void SpawnPickup(Vector3 _position, int _lane)
    {
        // An inactive pickup is reused before a new one is instantiated, so the pool only grows
        // when every pickup is in use.
        Pickup pickup = pickups.Find(p => !p.gameObject.activeSelf);
        if (pickup == null)
        {
            pickup = (Instantiate(pickupPrefab.gameObject, _position, Quaternion.identity) as GameObject).GetComponent<Pickup>();
            pickups.Add(pickup);
        }
        pickup.transform.position = _position;
        pickup.gameObject.SetActive(true);
        // The pickup is positioned and activated before Init.
        pickup.Init(_lane, true);
    }

    public void ClearPickups()
    {
        foreach (Pickup pickup in pickups)
        {
            // Deactivated only, so SpawnPickup can reuse them.
            pickup.gameObject.SetActive(false);
        }
    }

    #endregion

    #region Music and easing

    public void FadeInMusic()
    {
        FadeMusic(1f);
    }

    public void FadeOutMusic()
    {
        FadeMusic(0f);
    }

    private void FadeMusic(float _volume)
    {
        if (musicFade != null)
        {
            // Stops a running fade so two fades do not pull the volume in different directions.
            StopCoroutine(musicFade);
        }
        // Every fade lasts 1 second.
        musicFade = StartCoroutine(FadeMusicCoroutine(_volume, 1f));
    }

    private IEnumerator FadeMusicCoroutine(float _volume, float _duration)
    {
        // Fading in while stopped starts the music silently and ramps it up from 0.
        if (_volume > 0 && !music.isPlaying)
        {
            music.volume = 0;
            music.Play();
        }
        float from = music.volume;
        // Unscaled time keeps the fade running while timeScale is slowed or 0.
        float start = Time.unscaledTime;
        while (Time.unscaledTime - start < _duration)
        {
            music.volume = Mathf.Lerp(from, _volume, (Time.unscaledTime - start) / _duration);
            yield return null;
        }
        // Sets the exact target, since the loop stops short of the full duration.
        music.volume = _volume;
        if (_volume <= 0)
        {
            // Fading to 0 stops the source, so the next fade in starts it again.
            music.Stop();
        }
    }

    /// <summary>
    /// Shows _go after _delay and grows it from nothing to its scale with a back-ease-out, in
    /// unscaled time.
    /// </summary>
    public IEnumerator EaseIn(GameObject _go, float _duration, float _delay = 0f)
    {
        // The target scale is kept before it is zeroed, and set back exactly at the end.
        Vector3 scale = _go.transform.localScale;
        _go.transform.localScale = Vector3.zero;
        float start = Time.unscaledTime;
        while (Time.unscaledTime - start < _delay)
        {
            yield return null;
        }
        // Activated only after the delay, so nothing shows at scale 0 meanwhile.
        _go.SetActive(true);
        start = Time.unscaledTime;
        while (Time.unscaledTime - start < _duration)
        {
            _go.transform.localScale = scale * BackEaseOut(Time.unscaledTime - start, 0f, 1f, _duration, 1.70158f);
            yield return null;
        }
        _go.transform.localScale = scale;
    }

    /// <summary>
    /// Penner's back-ease-out: time t of duration d, from b by change c, overshoot s.
    /// </summary>
    public static float BackEaseOut(float t, float b, float c, float d, float s)
    {
        // With s = 1.70158 the result is b at t = 0 and b + c at t = d; halfway (t = −0.5) it
        // gives about 1.088, an overshoot of roughly 9% before it settles.
        t = t / d - 1;
        return c * (t * t * ((s + 1) * t + s) + 1) + b;
    }

    #endregion

    #region Tuning

    public void Reset()
    {
        // These values are only in memory until SaveBase runs; in Awake, LoadBase then overrides
        // them with any saved tuning.
        boardRotationSpeed = 0.8f;
        maxBoardRotationSpeed = 1.6f;
        boardRotationGrowth = 0.6f;
        highLandingAngleThreshold = 45f;
        lowLandingAngleThreshold = 20f;
        gameSpeed = 1f;
        lowInertiaHeight = 0.3f;
        lowInertiaSpeed = 0.3f;
        highInertiaSpeed = 0.6f;
        inertiaSpeedPercentage = 0.5f;
        inertiaDuration = 0.4f;
        maxInertiaDuration = 1f;
        initialInertiaSpeed = 0.4f;
        initialInertiaDuration = 0.3f;
        cameraOffset = 2f;
        cameraZoom = 0f;
        cameraFov = 50;
        cameraMode = 5;
        speedUpPercentage = 10f;
        speedDownPercentage = 10f;
        speedUpValue = 1f;
        speedDownValue = 1f;
        trickRotationSpeedChange = 0.5f;
        inertiaSpeedChange = 0.5f;
        maxEdgeTrickDistance = 1.5f;
        trickPercentageDifference = 0.2f;
        keepSpeed = false;
        slowmotionOn = false;
        landingAnimationOn = true;
        wobbleOn = true;
        tricksOn = true;
        environmentOn = true;
        cloudsOn = true;
        boardSpeedMin = 10;
        boardSpeedMax = 22;
        boardSpeedInitial = 14;
        trickButtonPos = 0;
        zMechanics = 0;
        ragdollAnimations = true;
        ignoreFingerOnLanding = false;
    }

    /// <summary>
    /// A faster, more forgiving preset.
    /// </summary>
    public void ResetPreset1()
    {
        // Starts from the defaults so every field not listed below keeps its Reset value.
        Reset();
        boardRotationSpeed = 1.2f;
        maxBoardRotationSpeed = 2.4f;
        boardRotationGrowth = 1f;
        highLandingAngleThreshold = 60f;
        lowLandingAngleThreshold = 30f;
        gameSpeed = 1.2f;
        boardSpeedInitial = 16;
        cameraMode = 1;
    }

    #endregion
}
