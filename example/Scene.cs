/*
 * Assembles in code the object tree the game's scripts expect to find when they wake, then starts
 * it. Build drives it: it resets Host, seeds the billing products and news messages, registers
 * prefabs with Resources, creates the canvas and its screens under an inactive root, fills the
 * scripts' empty public fields by reflection through Wire, applies the navigation and listener
 * tables, adds the world objects, and activates the root. Node and Path find a child or create it,
 * so several tables can name one object and all reach the same instance. The explicit links in
 * BuildScreens must come before the Wire pass over the screens, because Wire fills only fields
 * that are still empty. The static wired list is shared: Listen fills it during Build, and
 * Listeners hands it to Player's press.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SA.Android.Vending.Billing;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Does the scene's part, as Unity would load it: the objects the game's scripts use, their
/// components and links, and the prefabs Resources.Load is asked for. Plain widget fields are
/// filled by Wire: each empty one gets a child object named after it.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The components of each screen object in GameUI.
    /// </summary>
    static readonly Dictionary<string, Type[]> screens = new Dictionary<string, Type[]>
    {
        ["UIMainMenu"] = new[] { typeof(UIMainMenu) },
        ["UIGame"] = new[] { typeof(UIGame) },
        ["UIGameOver"] = new[] { typeof(UIGameOver) },
        ["UIDebug"] = new[] { typeof(UIDebug) },
        ["UICurrency"] = new[] { typeof(UICurrency) },
        ["UICharacter"] = new[] { typeof(UICharacter) },
        ["UITrick"] = new[] { typeof(UITrick) },
        ["UIBoard"] = new[] { typeof(UIBoard) },
        ["UIMap"] = new[] { typeof(UIMap) },
        ["UIVending"] = new[] { typeof(UIVending) },
        ["UIStore"] = new[] { typeof(UIStore) },
        ["UISettings"] = new[] { typeof(UISettings) },
        ["UIOther"] = new[] { typeof(UIOther) },
        ["UIDeck"] = new[] { typeof(UIDeck) },
        ["UIVideoAd"] = new[] { typeof(UIVideoAd) },
        ["UINotEnoughCoins"] = new[] { typeof(UIDialogue) },
        ["UINotEnoughGems"] = new[] { typeof(UIDialogue) },
        ["UIHelpPoints"] = new[] { typeof(UIDialogue) },
        ["UISaveMe"] = new[] { typeof(UISaveMe), typeof(UIDialogue) },
        ["UIGDPR"] = new[] { typeof(UIGDPR), typeof(UIDialogue) },
        ["UIPurchase"] = new[] { typeof(UIPurchase), typeof(UIDialogue) },
        ["UIRateUs"] = new[] { typeof(UIRateUs), typeof(UIDialogue) },
        ["UIPinata"] = new[] { typeof(UIPinata), typeof(UIDialogue) },
        ["UIBoostNotification"] = new[] { typeof(UINotification), typeof(UIBoostNotification) },
        ["UITrainingNotification"] = new[] { typeof(UINotification) },
        ["UIPinataNotification"] = new[] { typeof(UINotification) },
    };

    /// <summary>
    /// The children that scripts reach with transform.Find, by screen; each gets a text.
    /// </summary>
    static readonly Dictionary<string, string[]> paths = new Dictionary<string, string[]>
    {
        ["UIMainMenu"] = new[] { "ButtonVendingMachine/Text", "ButtonVendingMachine/Text (1)", "ButtonLeaderboards", "ButtonFacebook", "ButtonDebugUnlockAll", "InfoBarImage/ButtonNews", "ButtonMoreGamesTest", "ButtonRateTest", "debugText", "pinataButton/Text" },
        ["UIGame"] = new[] { "StepCombineTricks/Text", "UITutorial/Step01/Text", "UITutorial/Step02/Text", "UITutorial/Step03/Text", "UITutorial/Step04/Text", "UITutorial/Step04/ContinueText", "UITutorial/Step05/Text", "ScoreHeaderText", "DebugText", "PickupsText", "TrickInfo_OLD/TrickNameImage/Text", "TrickInfo_OLD/TrickMultiplierImage/Text", "StepNewTrick/Text", "hypeInfo/TextMeshPro Text", "UIPause/BgImage/HeaderText", "UIPause/BgImage/InfoText", "UIPause/BgImage/ButtonExit/Text", "UIPause/BgImage/ButtonContinue/Text" },
        ["UIGameOver"] = new[] { "ButtonPerformanceBoost", "ButtonViewVideo", "InfoHolder/ScoreLabelText", "InfoHolder/BestScoreText", "InfoHolder/ResultsLabelText", "InfoHolder/CoinsStats/CoinsBonusText", "InfoHolder/CoinsStats/CoinsCollectedText", "InfoHolder/StatsImage/StatsText", "ButtonSpinNow/Text (1)", "ButtonSpinNow/SpinText", "StepVending/VendingTutorialText" },
        ["UICharacter"] = new[] { "ButtonSelected/Text", "ButtonSelect/Text", "TechniqueGroup/TechniqueText", "TechniqueGroup/TechniqueText (2)", "TechniqueGroup/TechniqueTrainingText", "TechniqueGroup/ButtonStartTechnique/Text", "CoincentrationGroup/CoincentrationText", "CoincentrationGroup/CoincentrationText (2)", "CoincentrationGroup/CoincentrationTrainingText", "CoincentrationGroup/ButtonStartCoincentration/Text" },
        ["UITrick"] = new[] { "BgImage/ButtonToggleHolder/ActivateTrickToggle/ImageOff/TextOff", "BgImage/ButtonToggleHolder/ActivateTrickToggle/ImageOn/TextOn", "BgImage/ButtonToggleHolder/ActiveText" },
        ["UIVending"] = new[] { "TitleImage/TileText", "TitleImage/InfoText", "InfoBg/ButtonSpin/ButtonSpinText", "InfoBg/ButtonSpin/OrText", "ButtonBack/Text", "ButtonVideo/Text", "ButtonDebug2/Text", "InfoBg/ButtonFreeSpin/ButtonSpinText", "InfoBg/ButtonFreeSpin/SpinPriceText", "UnlockedText", "UnlockedInfoText", "UnlockedInfo2Text", "UIPrize/SyncInfoText", "UIPrize/BgImage/NameText", "UIPrize/BgImage/InfoText", "UIPrize/BgImage/ExtraInfoText", "UIPrize/BgImage/HeaderText", "UIPrize/BgImage/ButtonAgain/Text", "UIPrize/BgImage/ButtonUpgradeNow/Text", "UIPrize/BgImage/ButtonManage/Text", "UISpinWithCash/BgImage/ButtonLater/Text", "UISpinWithCash/BgImage/ButtonYes/Text", "UISpinWithCash/BgImage/HeaderText", "UISpinWithCash/BgImage/InfoText" },
        ["UIDeck"] = new[] { "Deck/ButtonHome/Text", "Deck/ButtonMap/Text", "Deck/ButtonCharacter/Text", "Deck/ButtonBoards/Text", "Deck/ButtonTricks/Text" },
        ["UINotEnoughCoins"] = new[] { "BgImage/HeaderText", "BgImage/InfoText", "BgImage/ButtonVideo/Text", "BgImage/Image", "BgImage/ButtonStore/Text" },
        ["UINotEnoughGems"] = new[] { "BgImage/HeaderText", "BgImage/InfoText", "BgImage/ButtonStore/Text", "BgImage/ButtonBack/Text" },
        ["UIHelpPoints"] = new[] { "BgImage/HeaderText", "BgImage/InfoText", "BgImage/ButtonBack/Text", "BgImage/ButtonVending/Text" },
        ["UIPinataNotification"] = new[] { "BgImage/InfoText" },
        ["UIPinata"] = new[] { "BgImage/HeaderText", "BgImage/Image/InfoText", "BgImage/DoubleUpInfoText", "BgImage/ButtonDoubleUp", "BgImage/VideoImage" },
        ["UIPurchase"] = new[] { "okButton/Text" },
    };

    /// <summary>
    /// The buttons that move between screens, as StateTransition components: screen, child, the
    /// state, and the screen's handler the button also calls.
    /// </summary>
    static readonly (string screen, string child, gameState state, string handler)[] transitions =
    {
        ("UIMainMenu", "ButtonPlay", gameState.Game, "ButtonPlay"),
        ("UIMainMenu", "ButtonVendingMachine", gameState.Vending, null),
        ("UIMainMenu", "ButtonStore", gameState.Store, null),
        ("UIMainMenu", "ButtonSettings", gameState.Settings, null),
        ("UIMainMenu", "buttonDebug", gameState.Debug, null),
        ("UIDeck", "Deck/ButtonHome", gameState.MainMenu, null),
        ("UIDeck", "Deck/ButtonMap", gameState.Map, null),
        ("UIDeck", "Deck/ButtonCharacter", gameState.Character, null),
        ("UIDeck", "Deck/ButtonBoards", gameState.Board, null),
        ("UIDeck", "Deck/ButtonTricks", gameState.Trick, null),
        ("UIGame", "UIPause/BgImage/ButtonExit", gameState.MainMenu, "ExitButton"),
        ("UIGameOver", "ButtonPlay", gameState.Game, "ButtonPlay"),
        ("UIGameOver", "MainMenuButton", gameState.MainMenu, "MainMenuButton"),
        ("UIGameOver", "ButtonSpinNow", gameState.Vending, "ButtonVending"),
        ("UISettings", "ButtonStore", gameState.Store, null),
        ("UICharacter", "vendingButton", gameState.Vending, null),
        ("UITrick", "vendingButton", gameState.Vending, null),
        ("UIHelpPoints", "BgImage/ButtonVending", gameState.Vending, null),
    };

    /// <summary>
    /// The other listeners of the buttons a player sees (a slider's or toggle's when it is moved): screen,
    /// the widget's path under it (its first name may be a field of the screen's script), and the calls,
    /// "Component.Method args" split by ';' (the component nearest above the widget, or GameState; a
    /// slider or toggle argument is the widget itself). Buttons the game hides by scale 0 have none.
    /// </summary>
    static readonly (string screen, string path, string calls)[] listeners =
    {
        ("UIGame", "ButtonPause", "UIGame.PauseButon"), ("UIGame", "UITutorial", "UIGame.TutorialButtonPressed"),
        ("UIGame", "stepCombineTricksPanel", "UIGame.StepCombineTricksComplete"),
        ("UIGame", "UIPause/BgImage/ButtonContinue", "UIDialogue.Close;UIGame.UnpauseButon"),
        ("UIGameOver", "ButtonHelpPoints", "UIGameOver.ButtonHelpPoints"),
        ("UISaveMe", "saveMeVideo", "GameState.ShowAd 2"), ("UISaveMe", "saveMeGems", "UISaveMe.SaveMeGems"), ("UISaveMe", "ButtonClose", "UISaveMe.ButtonClose"),
        ("UIPinata", "BgImage/ButtonClose", "UIPinata.ButtonClose"),
        ("UIVideoAd", "UIPostAd/ButtonWatchAnother", "UIVideoAd.WatchAnother"), ("UIVideoAd", "UIPostAd/ButtonClose", "UIVideoAd.Close"),
        ("UIVideoAd", "UIDoubleUpPostAd/ButtonClose", "UIVideoAd.DoubleUpClose"), ("UIVideoAd", "UINoAd/ButtonOk", "UIVideoAd.ButtonNoAdsOk"),
        ("UIVending", "buttonSpin", "UIVending.ButtonSpin false"), ("UIVending", "buttonFreeSpin", "UIVending.ButtonSpin true"),
        ("UIVending", "buttonBack", "UIVending.ButtonBack"), ("UIVending", "buttonDebug", "UIVending.DebugButton"),
        ("UIVending", "ButtonDebug2", "UIVending.DebugButton2"),
        ("UIVending", "UISpinWithCash/BgImage/ButtonYes", "UIDialogue.Close;UIVending.SpinGold"), ("UIVending", "UISpinWithCash/BgImage/ButtonLater", "UIDialogue.Close"),
        ("UIVending", "UIPrize/BgImage/ButtonManage", "UIPrizeDialogue.ButtonManage;UIPrizeDialogue.Close"),
        ("UIVending", "UIPrize/BgImage/ButtonAgain", "UIPrizeDialogue.ButtonSpinAgain;UIPrizeDialogue.Close;UIVending.ButtonSpin false"),
        ("UIVending", "UIPrize/BgImage/ButtonUpgradeNow", "UIPrizeDialogue.ButtonUpgradeNow;UIPrizeDialogue.Close"),
        ("UIStore", "ButtonBack", "UIStore.ButtonBack"),
        ("UISettings", "soundToggle", "UISettings.ButtonSound"), ("UISettings", "musicToggle", "UISettings.ButtonMusic"),
        ("UISettings", "leftHandedToggle", "UISettings.ButtonLeftHanded"), ("UISettings", "ButtonGDPR", "UISettings.ButtonGDPR"),
        ("UISettings", "ButtonOther", "UISettings.ButtonOther"), ("UISettings", "ButtonBack", "UISettings.ButtonBack"),
        ("UIOther", "UIMain/ButtonSupport", "UIOther.ButtonSupport"), ("UIOther", "UIMain/ButtonPolicy", "UIOther.ButtonPolicy"),
        ("UIOther", "UIMain/ButtonTerms", "UIOther.ButtonTerms"), ("UIOther", "UIMain/ButtonBug", "UIOther.ButtonBug"),
        ("UIOther", "UIMain/ButtonFeedback", "UIOther.ButtonFeedback"), ("UIOther", "UIMain/ButtonTeam", "UIOther.ButtonTeam"),
        ("UIOther", "ButtonBack", "UIOther.ButtonBack"),
        ("UIGDPR", "BgImage/ButtonAgree", "UIGDPR.ButtonGDPRAgree;UIDialogue.Close"), ("UIGDPR", "BgImage/ButtonDecline", "UIGDPR.ButtonGDPRDecline;UIDialogue.Close"),
        ("UIGDPR", "BgImage/ButtonPrivacyPolicy", "UIGDPR.PrivacyPolicy"),
        ("UIPurchase", "okButton", "GameUI.HidePurchaseDialogue"),
        ("UIRateUs", "mainScreen/ButtonYes", "UIRateUs.ButtonYes"), ("UIRateUs", "mainScreen/ButtonNotReally", "UIRateUs.ButtonNotReally"),
        ("UIRateUs", "mainScreen/ButtonClose", "UIRateUs.ButtonClose"), ("UIRateUs", "rateNowScreen/ButtonRateNow", "UIRateUs.ButtonRateNow"),
        ("UIRateUs", "rateNowScreen/ButtonClose", "UIRateUs.ButtonClose"),
        ("UINotEnoughGems", "BgImage/ButtonBack", "UIDialogue.Close"),
        ("UIHelpPoints", "BgImage/ButtonBack", "UIDialogue.Close"), ("UIHelpPoints", "BgImage/ButtonVending", "UIDialogue.Close"),
        ("UICharacter", "selectButton", "UICharacter.ButtonSelect true"), ("UICharacter", "buyButton", "UICharacter.ButtonBuy"),
        ("UICharacter", "buttonStartTechnique", "UICharacter.StartTraining 0"), ("UICharacter", "buttonStartCoincentration", "UICharacter.StartTraining 1"),
        ("UICharacter", "ButtonSetName", "UICharacter.ButtonSetName"), ("UICharacter", "UISetName/BgImage/ButtonSave", "UICharacter.ButtonSaveName;UIDialogue.Close"),
        ("UICharacter", "UISetName/BgImage/ButtonCancel", "UIDialogue.Close"),
        ("UITrick", "activateTrickToggle", "UITrick.ActivateTrickToggle"), ("UITrick", "ButtonHelpPoints", "UITrick.ButtonHelpPoints"),
        ("UIBoard", "selectButton", "UIBoard.ButtonSelect"), ("UIBoard", "buyButton", "UIBoard.ButtonBuy"), ("UIBoard", "vendingButton", "UIBoard.ButtonVending"),
        ("UIBoard", "ButtonNext", "UIBoard.ButtonNext"), ("UIBoard", "ButtonPrevious", "UIBoard.ButtonPrevious"), ("UIBoard", "ButtonBack", "UIBoard.ButtonBack"),
        ("UIBoard", "upgradeButtons/ButtonHeight", "UIBoard.ButtonUpgrade 0"), ("UIBoard", "upgradeButtons/ButtonAcceleration", "UIBoard.ButtonUpgrade 1"),
        ("UIDebug", "ButtonClose", "UIDebug.Close"), ("UIDebug", "ButtonPage", "UIDebug.ButtonPage"),
        ("UIDebug", "ButtonReset", "UIDebug.ButtonReset"), ("UIDebug", "ButtonPreset1", "UIDebug.ButtonPreset1"),
        ("UIDebug", "trickButtonPos0", "UIDebug.TrickButtonPos 0"), ("UIDebug", "trickButtonPos1", "UIDebug.TrickButtonPos 1"), ("UIDebug", "trickButtonPos2", "UIDebug.TrickButtonPos 2"),
        ("UIDebug", "ragdollButtons0", "UIDebug.RagdollButton true"), ("UIDebug", "ragdollButtons1", "UIDebug.RagdollButton false"),
        ("UIDebug", "landingButtons0", "UIDebug.LandingButton true"), ("UIDebug", "landingButtons1", "UIDebug.LandingButton false"),
        ("UIDebug", "zModeButtons0", "UIDebug.ZModeMechanics 0"), ("UIDebug", "zModeButtons1", "UIDebug.ZModeMechanics 1"),
        ("UIDebug", "cameraButtons0", "UIDebug.CameraMode 0"), ("UIDebug", "cameraButtons1", "UIDebug.CameraMode 1"), ("UIDebug", "cameraButtons2", "UIDebug.CameraMode 2"),
        ("UIDebug", "cameraButtons3", "UIDebug.CameraMode 3"), ("UIDebug", "cameraButtons4", "UIDebug.CameraMode 4"), ("UIDebug", "cameraButtons5", "UIDebug.CameraMode 5"),
        ("UIDebug", "cameraButtons6", "UIDebug.CameraMode 6"), ("UIDebug", "cameraButtons7", "UIDebug.CameraMode 7"),
        ("UIDebug", "boardRotationSpeedSlider", "UIDebug.OnBoardRotationValueChange boardRotationSpeedSlider"),
        ("UIDebug", "maxBoardRotationSpeedSlider", "UIDebug.OnMaxBoardRotationValueChange maxBoardRotationSpeedSlider"),
        ("UIDebug", "boardRotationGrowthSlider", "UIDebug.OnBoardRotationGrowthValueChange boardRotationGrowthSlider"),
        ("UIDebug", "highLandingAngleThresholdSlider", "UIDebug.OnHighLandingAngleValueChange highLandingAngleThresholdSlider"),
        ("UIDebug", "lowLandingAngleThresholdSlider", "UIDebug.OnLowLandingAngleValueChange lowLandingAngleThresholdSlider"),
        ("UIDebug", "gameSpeedSlider", "UIDebug.OnGameSpeedValueChange gameSpeedSlider"),
        ("UIDebug", "lowInertiaHeightSlider", "UIDebug.OnLowInertiaHeightValueChange lowInertiaHeightSlider"),
        ("UIDebug", "lowInertiaSpeedSlider", "UIDebug.OnLowInertiaValueChange lowInertiaSpeedSlider"),
        ("UIDebug", "highInertiaSpeedSlider", "UIDebug.OnHighInertiaValueChange highInertiaSpeedSlider"),
        ("UIDebug", "inertiaSpeedPercentageSlider", "UIDebug.OnInertiaSpeedPercentageValueChange inertiaSpeedPercentageSlider"),
        ("UIDebug", "inertiaDurationSlider", "UIDebug.OnInertiaDurationValueChange inertiaDurationSlider"),
        ("UIDebug", "maxInertiaDurationSlider", "UIDebug.OnMaxInertiaDurationValueChange maxInertiaDurationSlider"),
        ("UIDebug", "initialInertiaSpeedSlider", "UIDebug.OnInitialInertiaValueChange initialInertiaSpeedSlider"),
        ("UIDebug", "initialInertiaDurationSlider", "UIDebug.OnInitialInertiaDurationValueChange initialInertiaDurationSlider"),
        ("UIDebug", "cameraOffsetSlider", "UIDebug.OnCameraOffsetValueChange cameraOffsetSlider"),
        ("UIDebug", "cameraZoomSlider", "UIDebug.OnCameraZoomValueChange cameraZoomSlider"),
        ("UIDebug", "speedUpSlider", "UIDebug.OnSpeedUpValueChange speedUpSlider"),
        ("UIDebug", "speedDownSlider", "UIDebug.OnSpeedDownValueChange speedDownSlider"),
        ("UIDebug", "speedUpValueSlider", "UIDebug.OnSpeedUpValueValueChange speedUpValueSlider"),
        ("UIDebug", "speedDownValueSlider", "UIDebug.OnSpeedDownValueValueChange speedDownValueSlider"),
        ("UIDebug", "cameraFovValueSlider", "UIDebug.OnCameraFovValueChange cameraFovValueSlider"),
        ("UIDebug", "trickSpeedChangeSlider", "UIDebug.OnTrickSpeedChangeChange trickSpeedChangeSlider"),
        ("UIDebug", "inertiaSpeedChangeSlider", "UIDebug.OnInertiaSpeedChangeChange inertiaSpeedChangeSlider"),
        ("UIDebug", "maxEdgeTrickDistanceSlider", "UIDebug.OnMaxEdgeTrickDistanceChange maxEdgeTrickDistanceSlider"),
        ("UIDebug", "speedTrickMultiplierSlider", "UIDebug.OnSpeedTrickMultiplierChange speedTrickMultiplierSlider"),
        ("UIDebug", "boardSpeedMinSlider", "UIDebug.OnBoardSpeedMinValueChange boardSpeedMinSlider"),
        ("UIDebug", "boardSpeedMaxSlider", "UIDebug.OnBoardSpeedMaxValueChange boardSpeedMaxSlider"),
        ("UIDebug", "boardSpeedInitialSlider", "UIDebug.OnBoardSpeedInitialValueChange boardSpeedInitialSlider"),
        ("UIDebug", "keepSpeedToggle", "UIDebug.OnKeepSpeedToggleChanged keepSpeedToggle"),
        ("UIDebug", "wobbleToggle", "UIDebug.OnWobbleToggleChanged wobbleToggle"),
        ("UIDebug", "slowmotionToggle", "UIDebug.OnSlowmotionToggleChanged slowmotionToggle"),
        ("UIDebug", "landingAnimToggle", "UIDebug.OnLandingAnimationToggleChanged landingAnimToggle"),
        ("UIDebug", "tricksOnToggle", "UIDebug.OnTricksToggleChanged tricksOnToggle"),
        ("UIDebug", "environmentOnToggle", "UIDebug.OnEnvironmentToggleChanged environmentOnToggle"),
        ("UIDebug", "cloudsOnToggle", "UIDebug.OnCloudsToggleChanged cloudsOnToggle"),
    };

    /// <summary>
    /// The listeners added by the scene, as press finds them: the widget, its call as typed, and what it runs.
    /// </summary>
    static readonly List<(GameObject widget, string call, UnityAction run)> wired = new List<(GameObject, string, UnityAction)>();

    /// <summary>
    /// Names of the location holder prefabs; RegisterPrefabs registers each as an empty, inactive
    /// object under GameState.prefabsPath.
    /// </summary>
    static readonly string[] locationModels = { "LosAngelesHolder", "RioDeJaneiroHolder", "LisbonHolder", "LakeBaikalHolder", "GCanyonHolder" };

    /// <summary>
    /// The store's product listing, with the prices the app store would give.
    /// </summary>
    static readonly (string id, string price)[] storeProducts =
    {
        ("flipskater.iap.character02", "¥6.00"), ("flipskater.iap.character03", "¥6.00"), ("flipskater.iap.character05", "¥12.00"),
        ("flipskater.iap.character06", "¥12.00"), ("flipskater.iap.location02", "¥6.00"), ("flipskater.iap.location03", "¥6.00"),
        ("flipskater.iap.location04", "¥12.00"), ("flipskater.iap.location05", "¥12.00"),
    };

    /// <summary>
    /// The messages the newsfeed server serves.
    /// </summary>
    static readonly (string id, string text, bool urgent)[] newsMessages =
    {
        ("news01", "新地点: 贝加尔湖结冰了,快来滑冰!", false), ("news02", "新滑板已经放进自动售货机!", false),
        ("urgent01", "服务器将于今晚维护一小时", true),
    };

    /// <summary>
    /// Builds the scene and wakes it; the game starts on the first Host.Step. Saved progress is
    /// read from and written to savePath (null: kept in memory only).
    /// </summary>
    public static GameState Build(string savePath)
    {
        // Runs before any object below is created.
        Host.Reset();
        // wired is static, so without this a second Build would keep the first scene's widgets,
        // and Listeners would still offer them to press.
        wired.Clear();
        // Set while the root is still inactive, so scripts that read saved values when they wake
        // get this file.
        PlayerPrefs.path = savePath;
        foreach (var product in storeProducts)
        {
            // Each product goes into the billing list with the price shown in the table above.
            AN_Billing.products.Add(new AN_Product(product.id, product.price));
        }
        foreach (var message in newsMessages)
        {
            // Each message is posted with its urgent flag; two of the three are not urgent.
            ElmeMex.Newsfeed.NewsfeedServer.Post(message.id, message.text, message.urgent);
        }
        // Prefabs are registered before the root is activated, so any Resources.Load a script
        // makes while starting finds its object.
        RegisterPrefabs();

        // Everything is built under this one root so that a single SetActive at the end wakes the
        // whole scene.
        GameObject root = new GameObject("Scene");
        // Components added to objects under an inactive root do not wake while their fields are
        // only half set; the root is activated once every link is in place.
        root.SetActive(false);
        // Made first, so its Start builds the sound pool before GameState.Start opens the menu.
        SoundManager sound = Node(root.transform, "SoundManager").AddComponent<SoundManager>();
        // An empty array is not null, so Wire leaves it alone instead of filling it with eight
        // child objects.
        sound.sfxs = new GameObject[0];
        // Fills the sound manager's remaining null fields with children named after them.
        Wire(sound);
        // GameState sits on its own node, outside the canvas, which is why Listen falls back to it
        // when no component of a call's name lies above a widget.
        GameState gs = Node(root.transform, "GameState").AddComponent<GameState>();
        // The music source is made by hand; its clip is set to loop.
        gs.music = gs.gameObject.AddComponent<AudioSource>();
        gs.music.clip = new AudioClip("music", 120f);
        gs.music.loop = true;

        // Wire gives each null GameObject field of GameUI a child of the canvas named after the
        // field, with an Image; those children are the screen objects the loops below use.
        gs.gameUI = Node(root.transform, "Canvas").AddComponent<GameUI>();
        // Must run before the screens loop, which reads these fields by name.
        Wire(gs.gameUI);
        foreach (var screen in screens)
        {
            // The dictionary key must equal a GameUI field name; otherwise GetField returns null
            // and the GetValue call throws.
            GameObject go = (GameObject)typeof(GameUI).GetField(screen.Key).GetValue(gs.gameUI);
            foreach (Type type in screen.Value)
            {
                // Add reuses a component that is already there, and the array order is the order
                // the components are added; for UISaveMe that puts UISaveMe before UIDialogue,
                // which is the order Components returns them.
                Add(go, type);
            }
        }
        // Path makes every step of a path, so "UITutorial/Step01/Text" creates UITutorial, Step01
        // and Text, and only the last one gets a text component.
        foreach (var screenPaths in paths)
        {
            foreach (string path in screenPaths.Value)
            {
                // Screen resolves the key through GameUI, so only keys that are GameUI fields work
                // here too.
                Text(Path(Screen(gs, screenPaths.Key).transform, path));
            }
        }
        // The ads screen is drawn over every screen and dialog.
        gs.gameUI.UIVideoAd.transform.SetParent(gs.gameUI.transform, false);
        // The explicit links come before the Wire pass over the screens; Wire skips fields already
        // set, so they survive, and BuildScreens finds through Node the children the paths table
        // already made.
        BuildScreens(gs);
        foreach (var screen in screens.Keys)
        {
            // Only the game's own behaviours on the screen object itself are wired; Image and the
            // text components are skipped by Components.
            foreach (MonoBehaviour component in Components(Screen(gs, screen)))
            {
                // A game component that Wire makes for a field is wired in turn inside Make, so
                // nested scripts get their own children.
                Wire(component);
            }
        }
        foreach (var transition in transitions)
        {
            // Finds or creates the button; for "Deck/ButtonHome" that is the same object
            // BuildScreens already made as deck.buttonHome.
            GameObject button = Path(Screen(gs, transition.screen).transform, transition.child);
            // Make gives the object an Image, a "Text" child with a text component and a Button,
            // reusing any that are already there.
            Make(button.transform.parent, button.name, typeof(Button));
            if (transition.handler != null)
            {
                // The screen name doubles as the component type name: Listen climbs from the
                // button looking for a component called, for example, UIGameOver, so a handler
                // works only where the screen's script has the screen's name.
                Listen(gs, button, transition.screen + "." + transition.handler);
            }
            // The target state is stored on the transition component of that button.
            button.AddComponent<StateTransition>().selection = transition.state;
            // A prefab holds the rest scale: Start may run while the button eases in from 0.
            button.AddComponent<ButtonSquash>().keepStartingScale = true;
        }
        // A listener's calls are split on ';' and added one by one, so ButtonContinue first closes
        // the pause dialog and then calls UIGame.UnpauseButon, in that order.
        foreach (var listener in listeners)
        {
            foreach (string call in listener.calls.Split(';'))
            {
                // Widget resolves the path anew for each call; every call of one entry lands on
                // the same object.
                Listen(gs, Widget(gs, listener.screen, listener.path), call);
            }
        }
        // Cached after the listeners are attached; the UIGame component was added in the screens
        // loop.
        gs.uiGame = gs.gameUI.UIGame.GetComponent<UIGame>();

        // Environment and Clouds are bare nodes; only the environment gets a sound source, with an
        // ambience clip.
        gs.environment = Node(root.transform, "Environment");
        gs.environment.AddComponent<AudioSource>().clip = new AudioClip("ambience", 60f);
        gs.clouds = Node(root.transform, "Clouds");

        // The ramp's three lanes, each with ramp bounds and camera bounds, are filled in by hand
        // instead of by Wire.
        Ramp ramp = Node(root.transform, "Ramp").AddComponent<Ramp>();
        // The three arrays are index-aligned: lane i, its ramp bounds and its camera bounds share
        // one index.
        ramp.lanes = new GameObject[3];
        ramp.rampBounds = new BoxCollider2D[3];
        ramp.cameraBounds = new BoxCollider2D[3];
        for (int lane = 0; lane < 3; lane++)
        {
            ramp.lanes[lane] = Node(ramp.transform, "Lane" + lane);
            // Lanes stand 3 units apart in z: lane 0 at 0, lane 1 at 3, lane 2 at 6.
            ramp.lanes[lane].transform.localPosition = new Vector3(0, 0, lane * 3f);
            ramp.rampBounds[lane] = Node(ramp.lanes[lane].transform, "RampBounds").AddComponent<BoxCollider2D>();
            // ramp.width is the Ramp's own field value, read here before any of its code has run.
            ramp.rampBounds[lane].size = new Vector2(ramp.width, 12f);
            // A height of 12 with an offset of 6 makes the ramp box span from y 0 to 12 in its
            // lane.
            ramp.rampBounds[lane].offset = new Vector2(0, 6f);
            ramp.cameraBounds[lane] = Node(ramp.lanes[lane].transform, "CameraBounds").AddComponent<BoxCollider2D>();
            // The camera box is 60% of the ramp's width and, with height 8 and offset 5, spans y 1
            // to 9, inside the ramp box.
            ramp.cameraBounds[lane].size = new Vector2(ramp.width * 0.6f, 8f);
            ramp.cameraBounds[lane].offset = new Vector2(0, 5f);
        }

        // The skater's board object, named Player.
        Board board = Node(root.transform, "Player").AddComponent<Board>();
        // The layer is set before the mask below is derived from it.
        board.gameObject.layer = 8;
        // A trigger collider on a kinematic body reports overlaps without being pushed by physics.
        board.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        board.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        board.ramp = ramp;
        board.model = Node(board.transform, "Model");
        board.model.AddComponent<MeshFilter>();
        board.model.AddComponent<MeshRenderer>();
        board.boardSfx = board.gameObject.AddComponent<AudioSource>();
        board.boardSfx.clip = new AudioClip("board", 1f);
        gs.board = board;
        // Derived from the layer so the two cannot drift apart: layer 8 gives 1 << 8 = 256.
        gs.playerMask = 1 << board.gameObject.layer;

        // The pickup template is deactivated, so after the root is activated it stays inactive and
        // does not take part in play.
        Pickup pickup = Node(root.transform, "Pickup").AddComponent<Pickup>();
        pickup.gameObject.SetActive(false);
        pickup.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        pickup.model = Node(pickup.transform, "Model");
        pickup.particle = Node(pickup.transform, "Particle").AddComponent<MeshRenderer>();
        // A shared material is given up front so the particle renderer has one to read.
        pickup.particle.sharedMaterial = new Material();
        gs.pickupPrefab = pickup;

        // The camera object gets the Camera itself plus the game's follow and depth components.
        GameObject cameraObject = Node(root.transform, "MainCamera");
        gs.mainCamera = cameraObject.AddComponent<Camera>();
        MainCamera mainCamera = cameraObject.AddComponent<MainCamera>();
        cameraObject.AddComponent<DepthTexture>();
        cameraObject.AddComponent<EnableCameraDepthInForward>();
        // The camera follows the board and starts with lane 0's bounds.
        mainCamera.target = board.gameObject;
        mainCamera.cameraBounds = ramp.cameraBounds[0];
        mainCamera.rampBounds = ramp.rampBounds[0];

        // Given its own node under the root, so it wakes together with the rest of the scene.
        Node(root.transform, "Tapjoy").AddComponent<TapjoyUnity.Internal.TapjoyUnityInit>();

        // Activating the root wakes every component at once; the order the comment on SoundManager
        // relies on comes from the order of creation above.
        root.SetActive(true);
        // Tells the host that the scene exists; frames start with the first Host.Step.
        Host.SceneLoaded();
        return gs;
    }

    /// <summary>
    /// The screens' links that are more than a plain widget: dialogs, toggles, the trick buttons and
    /// the tutorial steps, the vending machine.
    /// </summary>
    static void BuildScreens(GameState gs)
    {
        // All screen objects and their script components already exist when this runs.
        GameUI ui = gs.gameUI;
        // A fresh Data is read here only for its counts of tricks and locations.
        Data data = new Data();
        // The true argument includes inactive objects, so every screen that got UIDialogue from
        // the screens table becomes a dialog.
        foreach (UIDialogue dialog in ui.GetComponentsInChildren<UIDialogue>(true))
        {
            // Dialog reuses a BgImage the paths table already made, so those texts and buttons end
            // up inside dialog.dialogue.
            Dialog(dialog.gameObject);
        }

        UIGame game = ui.UIGame.GetComponent<UIGame>();
        // UIPause already exists from the paths table; making it a dialog lets "UIDialogue.Close"
        // on ButtonContinue find this dialog while climbing from the button.
        game.UIPause = Dialog(Path(game.transform, "UIPause"));
        game.UITutorial = Path(game.transform, "UITutorial");
        // Range(1, 5) gives 1 to 5, so the steps are Step01 to Step05; the "Step0" prefix only
        // spells single digits.
        game.tutorialSteps = Enumerable.Range(1, 5).Select(i => Path(game.transform, "UITutorial/Step0" + i)).ToArray();
        game.continueText = Path(game.transform, "UITutorial/Step04/ContinueText");
        // The blink component is pointed at the tutorial's continue text.
        game.blink = Node(game.transform, "Blink").AddComponent<Blink>();
        game.blink.target = game.continueText;
        game.hypeInfo = Path(game.transform, "hypeInfo");
        game.stepCombineTricks = Path(game.transform, "StepCombineTricks");
        game.stepNewTrick = Path(game.transform, "StepNewTrick");
        // Deactivating the old trick info hides the texts the paths table put in it, so Show
        // leaves them out.
        Path(game.transform, "TrickInfo_OLD").SetActive(false);
        game.trickInfo = Node(game.transform, "trickInfo");
        // Make adds a text to a new child; text components are not wired, as they are not of the
        // game's assembly.
        game.trickName = (TextMeshProUGUI)Make(game.trickInfo.transform, "trickName", typeof(TextMeshProUGUI));
        game.trickScore = (TextMeshProUGUI)Make(game.trickInfo.transform, "trickScore", typeof(TextMeshProUGUI));
        game.trickMultiplier = (TextMeshProUGUI)Make(game.trickInfo.transform, "trickMultiplier", typeof(TextMeshProUGUI));
        game.pickupText = Path(game.transform, "PickupsText").GetComponent<TextMeshProUGUI>();
        // One trick button per trick in Data.
        game.trickButtons = new GameObject[data.tricks.Count];
        for (int i = 0; i < game.trickButtons.Length; i++)
        {
            // The loop variable is copied so that each lambda keeps its own index; captured
            // directly, every button would see the value i has after the loop.
            int index = i;
            // Node finds the holder after the first pass, so all the buttons share one holder.
            game.trickButtons[i] = Node(Node(game.transform, "trickButtonsHolder").transform, "TrickButton" + i);
            // These buttons are not in wired, so press cannot find them by a Component.Method
            // call.
            game.trickButtons[i].AddComponent<Button>().onClick.AddListener(() => gs.board.TrickButton(index));
        }

        UIGameOver gameOver = ui.UIGameOver.GetComponent<UIGameOver>();
        // The performance boost panel is a dialog of its own under the game over screen.
        gameOver.UIPerformanceBoost = Dialog(Node(gameOver.transform, "UIPerformanceBoost"));
        gameOver.infoHolder = Path(gameOver.transform, "InfoHolder");
        gameOver.buttonSpinNow = Path(gameOver.transform, "ButtonSpinNow");
        gameOver.performanceBoostButton = Path(gameOver.transform, "ButtonPerformanceBoost");
        gameOver.buttonViewVideo = Path(gameOver.transform, "ButtonViewVideo");
        // adValueText is created under the view video button.
        gameOver.adValueText = Text(Node(gameOver.buttonViewVideo.transform, "adValueText")).GetComponent<TextMeshProUGUI>();
        gameOver.buttonSpinNowText = Path(gameOver.transform, "ButtonSpinNow/SpinText").GetComponent<TextMeshProUGUI>();
        gameOver.vendingTutorialText = Path(gameOver.transform, "StepVending/VendingTutorialText");
        gameOver.vendingTutorial = new[] { Path(gameOver.transform, "StepVending") };
        // ButtonPlay and MainMenuButton made here are the same objects the transitions table later
        // turns into state buttons.
        gameOver.buttons = new[] { "ButtonPlay", "MainMenuButton", "ButtonSpinNow" }.Select(b => Node(gameOver.transform, b)).ToArray();

        UIMainMenu mainMenu = ui.UIMainMenu.GetComponent<UIMainMenu>();
        mainMenu.pinataButton = Path(mainMenu.transform, "pinataButton");
        // The timer text sits under the pinata button.
        mainMenu.pinataTimerText = Text(Node(mainMenu.pinataButton.transform, "pinataTimerText")).GetComponent<TextMeshProUGUI>();

        UICharacter character = ui.UICharacter.GetComponent<UICharacter>();
        // The set-name dialog lives under the character screen; its Save and Cancel buttons close
        // it through UIDialogue.Close.
        character.UISetName = Dialog(Node(character.transform, "UISetName"));
        // Make reuses the ButtonSelected and ButtonSelect objects, and their Text children, that
        // the paths table made.
        character.selectedButton = (Button)Make(character.transform, "ButtonSelected", typeof(Button));
        character.selectButton = (Button)Make(character.transform, "ButtonSelect", typeof(Button));
        character.buttonStartTechnique = Path(character.transform, "TechniqueGroup/ButtonStartTechnique");
        character.buttonStartCoincentration = Path(character.transform, "CoincentrationGroup/ButtonStartCoincentration");
        character.techniqueTrainingText = Path(character.transform, "TechniqueGroup/TechniqueTrainingText").GetComponent<TextMeshProUGUI>();
        character.coincentrationTrainingText = Path(character.transform, "CoincentrationGroup/CoincentrationTrainingText").GetComponent<TextMeshProUGUI>();
        // priceText goes under buyButton, the same object the listeners table wires to
        // UICharacter.ButtonBuy.
        character.priceText = (TextMeshProUGUI)Make(Node(character.transform, "buyButton").transform, "priceText", typeof(TextMeshProUGUI));
        // The field Player's type command fills: "type
        // UICharacter/UISetName/BgImage/NameInputField Ann" finds it under the canvas and sets its
        // text to "Ann".
        character.nameInputField = Path(character.UISetName.transform, "BgImage/NameInputField").AddComponent<TMP_InputField>();

        UITrick trick = ui.UITrick.GetComponent<UITrick>();
        // The toggle's On and Off texts already exist from the paths table.
        trick.activateTrickToggle = Path(trick.transform, "BgImage/ButtonToggleHolder/ActivateTrickToggle").AddComponent<UIToggle>();
        trick.toggleButton = Path(trick.transform, "BgImage/ButtonToggleHolder");
        // One offset per trick; all start at zero.
        trick.trickOffsets = new float[data.tricks.Count];

        UIMap map = ui.UIMap.GetComponent<UIMap>();
        // One map location per location in Data, named MapLocation0, MapLocation1 and so on.
        map.mapLocations = data.locations.Select((l, i) => Node(map.transform, "MapLocation" + i)).ToArray();

        UIVending vending = ui.UIVending.GetComponent<UIVending>();
        // The cash-spin confirmation is a dialog; its Yes and Later buttons close it before or
        // instead of SpinGold.
        vending.UISpinWithCash = Dialog(Node(vending.transform, "UISpinWithCash"));
        // The prize panel is not a dialog; it gets its own UIPrizeDialogue, whose Close the prize
        // buttons call.
        vending.UIPrize = Node(vending.transform, "UIPrize");
        UIPrizeDialogue prize = vending.UIPrize.AddComponent<UIPrizeDialogue>();
        prize.dialogue = Path(vending.UIPrize.transform, "BgImage");
        prize.prizeNameText = Path(vending.UIPrize.transform, "BgImage/NameText").GetComponent<TextMeshProUGUI>();
        prize.prizeTypeText = Path(vending.UIPrize.transform, "BgImage/InfoText").GetComponent<TextMeshProUGUI>();
        prize.exraInfoText = Path(vending.UIPrize.transform, "BgImage/ExtraInfoText").GetComponent<TextMeshProUGUI>();
        prize.syncInfoText = Path(vending.UIPrize.transform, "SyncInfoText").GetComponent<TextMeshProUGUI>();
        prize.buttonManage = Path(vending.UIPrize.transform, "BgImage/ButtonManage");
        prize.buttonUpgradeNow = Path(vending.UIPrize.transform, "BgImage/ButtonUpgradeNow");
        // The screen-wide Wire pass covers only components on the screen object itself, so this
        // child component must be wired here.
        Wire(prize);
        // Both spin buttons sit under InfoBg, where the paths table put their texts.
        vending.buttonSpin = Path(vending.transform, "InfoBg/ButtonSpin");
        vending.spinPriceText = Text(Node(vending.buttonSpin.transform, "spinPriceText")).GetComponent<TextMeshProUGUI>();
        vending.buttonFreeSpin = Path(vending.transform, "InfoBg/ButtonFreeSpin");
        vending.buttonBack = Path(vending.transform, "ButtonBack");
        vending.buttonAd = Path(vending.transform, "ButtonVideo");
        vending.adValueText = Text(Node(vending.buttonAd.transform, "adValueText")).GetComponent<TextMeshProUGUI>();
        vending.vendingMachine = Node(vending.transform, "VendingMachine");
        vending.vendingMachine.AddComponent<VendingMachine>();
        // The machine's animator controller offers the EnterScene and prize clips.
        vending.vendingMachine.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(new AnimationClip("EnterScene", 1.5f), new AnimationClip("prize", 2f));
        vending.vendingSfxLoop = vending.gameObject.AddComponent<AudioSource>();
        // The vending loop sound lives on the vending screen and is set to loop.
        vending.vendingSfxLoop.clip = new AudioClip("vendingLoop", 4f);
        vending.vendingSfxLoop.loop = true;

        UIDeck deck = ui.UIDeck.GetComponent<UIDeck>();
        deck.deck = Path(deck.transform, "Deck");
        // Find succeeds because Path on the previous line made Deck; these five names are the
        // children the transitions table also uses.
        deck.buttonHome = (Button)Make(deck.transform.Find("Deck"), "ButtonHome", typeof(Button));
        deck.buttonMap = (Button)Make(deck.transform.Find("Deck"), "ButtonMap", typeof(Button));
        deck.buttonCharacters = (Button)Make(deck.transform.Find("Deck"), "ButtonCharacter", typeof(Button));
        deck.buttonBoards = (Button)Make(deck.transform.Find("Deck"), "ButtonBoards", typeof(Button));
        deck.buttonTricks = (Button)Make(deck.transform.Find("Deck"), "ButtonTricks", typeof(Button));

        UISettings settings = ui.UISettings.GetComponent<UISettings>();
        // The objects are named SoundToggle and so on, but the listeners table names soundToggle:
        // Widget reads that as the UISettings field set here, so the listener lands on this
        // object.
        settings.soundToggle = Toggle(settings.transform, "SoundToggle", "声音");
        settings.musicToggle = Toggle(settings.transform, "MusicToggle", "音乐");
        settings.leftHandedToggle = Toggle(settings.transform, "LeftHandedToggle", "左手");

        UIDebug debug = ui.UIDebug.GetComponent<UIDebug>();
        // The debug screen gets two pages.
        debug.pages = new[] { Node(debug.transform, "Page1"), Node(debug.transform, "Page2") };

        // The pinata info text reuses the object the paths table made.
        ui.UIPinata.GetComponent<UIPinata>().infoText = Path(ui.UIPinata.transform, "BgImage/Image/InfoText").GetComponent<TextMeshProUGUI>();

        // The training banner's text is inside the banner, so it shows with it.
        ui.trainingNotificationText = Text(Path(ui.UITrainingNotification.transform, "notification/InfoText")).GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Every prefab is registered inactive, under GameState.prefabsPath plus its name.
    /// </summary>
    static void RegisterPrefabs()
    {
        // The five shop item kinds share one layout: a ShopButton with its fields filled by Wire.
        foreach (string button in new[] { "CharacterButton", "MapButton", "TrickButton", "BoardButton", "StoreButton" })
        {
            GameObject item = new GameObject(button);
            item.SetActive(false);
            // Wire fills the ShopButton's null fields with children named after them.
            Wire(item.AddComponent<ShopButton>());
            // buyButton is made a real button, reusing one if Wire already gave it one.
            Add(item.GetComponent<ShopButton>().buyButton, typeof(Button));
            // The registered object is the template; UIStore.AddItem and the map build their items
            // from it.
            Resources.Register(GameState.prefabsPath + button, item);
        }
        // A map item's buttons pass its id to UIMap: their listeners are bound to the item, so each copy calls with its own.
        ShopButton mapItem = ((GameObject)Resources.Load(GameState.prefabsPath + "MapButton")).GetComponent<ShopButton>();
        // Delegate.CreateDelegate with a target and a static method binds the target as the
        // method's first argument, so MapSelect(ShopButton) becomes a parameterless UnityAction.
        foreach (var (button, handler) in new[] { (mapItem.selectButton.gameObject, nameof(MapSelect)), (mapItem.buyButton, nameof(MapBuy)), (mapItem.vendingButton, nameof(MapVending)) })
        {
            // nameof and these flags find the private static handlers below, so renaming one keeps
            // this lookup in step.
            MethodInfo method = typeof(Scene).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Static);
            ((Button)Add(button, typeof(Button))).onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), mapItem, method));
        }
        // The map's navigation image is an inactive object with an Image.
        GameObject navigation = new GameObject("MapNavigationImage");
        navigation.SetActive(false);
        navigation.AddComponent<Image>();
        Resources.Register(GameState.prefabsPath + "MapNavigationImage", navigation);
        // The tricks animator controller is registered under the animation controller path instead
        // of the prefab path.
        Resources.Register(GameState.animationControllerPath + "TricksAnimatorController", new RuntimeAnimatorController(new AnimationClip("Tricks", 1f)));

        // One character model per prefab name in Data.
        foreach (string prefab in new Data().characters.Select(c => c.prefab_name))
        {
            GameObject model = new GameObject(prefab);
            model.SetActive(false);
            GameCharacter character = model.AddComponent<GameCharacter>();
            // The model's target, board, board skeleton and base are children named as the
            // character script expects.
            character.target = Node(model.transform, "Target").transform;
            character.board = Node(model.transform, "Board");
            character.board.AddComponent<MeshFilter>();
            character.board.AddComponent<MeshRenderer>();
            character.boardSkeleton = Node(model.transform, "BoardSkeleton");
            character.characterBase = Node(model.transform, "Base").AddComponent<SkinnedMeshRenderer>();
            AnimationClip handplant = new AnimationClip("handplant", 1f);
            // The event fires at time 1, the clip's end, and calls HandPlantFinished.
            handplant.AddEvent(new AnimationEvent { functionName = "HandPlantFinished", time = 1f });
            // The controller holds the Idle clip and the handplant clip with its event.
            model.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(new AnimationClip("Idle", 1f), handplant);
            Resources.Register(GameState.prefabsPath + prefab, model);
        }
        // Board models carry a mesh and a material so renderers and filters have something to
        // read.
        foreach (string prefab in new Data().boards.Select(b => b.prefab_name))
        {
            GameObject model = new GameObject(prefab);
            model.SetActive(false);
            model.AddComponent<MeshFilter>().mesh = new Mesh();
            model.AddComponent<MeshRenderer>().sharedMaterial = new Material();
            Resources.Register(GameState.prefabsPath + prefab, model);
        }
        // Location holders are bare inactive objects.
        foreach (string prefab in locationModels)
        {
            GameObject model = new GameObject(prefab);
            model.SetActive(false);
            Resources.Register(GameState.prefabsPath + prefab, model);
        }
    }

    /// <summary>
    /// Adds to the widget a listener that makes the call ("Component.Method args": the component
    /// nearest above the widget, or GameState), and records it. A button's listener goes on its
    /// onClick; a slider's or toggle's runs when press moves it.
    /// </summary>
    static void Listen(GameState gs, GameObject widget, string call)
    {
        // The first word is "Component.Method"; the rest are the arguments as written.
        string[] words = call.Split(' ');
        string[] target = words[0].Split('.');
        Component component = null;
        // Climbs from the widget toward the root and stops at the first level holding a component
        // of that name: for "UIDialogue.Close" on UIPause/BgImage/ButtonContinue the climb stops
        // at UIPause, so the pause dialog closes, not the whole UIGame screen.
        for (Transform t = widget.transform; t != null && component == null; t = t.parent)
        {
            component = Components(t.gameObject).FirstOrDefault(c => c.GetType().Name == target[0]);
        }
        // Nothing named GameState sits above any canvas widget, as GameState has its own node, so
        // "GameState.ShowAd 2" on saveMeVideo calls the GameState instance.
        component = component ?? gs;
        // GetMethod with a name alone finds only public methods.
        MethodInfo method = component.GetType().GetMethod(target[1]);
        // Arguments are computed once, here: a parameter of a Component type gets the widget's own
        // component of that type, added if missing, so a slider call's word is not read; the
        // others are converted from the words, "UIVending.ButtonSpin true" giving a bool true and
        // "UICharacter.StartTraining 1" an int 1.
        object[] args = method.GetParameters().Select((p, i) => typeof(Component).IsAssignableFrom(p.ParameterType) ? Add(widget, p.ParameterType)
            : Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // Each run invokes the method through reflection with the same argument array.
        UnityAction run = () => method.Invoke(component, args);
        // The Slider or Toggle a parameter needed was added above, so such a widget is not also
        // given a Button.
        if (widget.GetComponent<Slider>() == null && widget.GetComponent<Toggle>() == null)
        {
            ((Button)Add(widget, typeof(Button))).onClick.AddListener(run);
        }
        // The call is kept as written; press joins its typed words without any "=value", so "press
        // UIDebug.OnGameSpeedValueChange gameSpeedSlider=2" matches the gameSpeedSlider entry and
        // sets the slider to 2 before running it.
        wired.Add((widget, call, run));
    }

    /// <summary>
    /// The object at the path under the screen; a first name that is a field of the screen's script is that field's object.
    /// </summary>
    static GameObject Widget(GameState gs, string screen, string path)
    {
        // Splits at the first '/' only: "UIPrize/BgImage/ButtonManage" gives UIPrize and
        // BgImage/ButtonManage.
        string[] names = path.Split(new[] { '/' }, 2);
        // Takes the first non-null value among the screen's components' public fields of that
        // name.
        object field = Components(Screen(gs, screen)).Select(c => c.GetType().GetField(names[0])?.GetValue(c)).FirstOrDefault(v => v != null);
        // A value that is neither a GameObject nor a Component, such as an array, leaves first
        // null.
        GameObject first = field as GameObject ?? (field as Component)?.gameObject;
        // With a field the rest of the path is made under that field's object; without one the
        // whole path is made under the screen, as Path creates what is not there.
        return first == null ? Path(Screen(gs, screen).transform, path) : names.Length > 1 ? Path(first.transform, names[1]) : first;
    }

    /// <summary>
    /// GameState.Instance is read at click time, and so is the item's iap_id, so each copy of a map
    /// item sends its own.
    /// </summary>
    static void MapSelect(ShopButton item) => GameState.Instance.gameUI.UIMap.GetComponent<UIMap>().ButtonSelect(item.iap_id);

    static void MapBuy(ShopButton item) => GameState.Instance.gameUI.UIMap.GetComponent<UIMap>().ButtonBuy(item.iap_id);

    /// <summary>
    /// The vending button passes no id.
    /// </summary>
    static void MapVending(ShopButton item) => GameState.Instance.gameUI.UIMap.GetComponent<UIMap>().ButtonVending();

    /// <summary>
    /// The scene's listeners, with the map items' and the store items' (which UIStore.AddItem connects).
    /// </summary>
    public static IEnumerable<(GameObject widget, string call, UnityAction run)> Listeners(GameState gs)
    {
        // The true argument includes inactive items, so map and store items not shown yet are
        // listed too; Player's press then drops the ones that are not reachable.
        ShopButton[] map = gs.gameUI.UIMap.GetComponentsInChildren<ShopButton>(true), store = gs.gameUI.UIStore.GetComponentsInChildren<ShopButton>(true);
        // wired comes first, so among reachable entries with the same call a scene listener wins;
        // these entries have a null run, which press never calls for a plain button, since it
        // clicks those through Host.Click.
        return wired.Concat(map.SelectMany(item => new (GameObject, string, UnityAction)[] { (item.selectButton.gameObject, "UIMap.ButtonSelect " + item.iap_id, null),
                (item.buyButton, "UIMap.ButtonBuy " + item.iap_id, null), (item.vendingButton, "UIMap.ButtonVending", null) }))
            .Concat(store.Select(item => (item.buyButton, "UIStore.ButtonBuy " + item.iap_id, (UnityAction)null)));
    }

    /// <summary>
    /// The game's behaviours on the object itself, in the order they were added.
    /// </summary>
    public static MonoBehaviour[] Components(GameObject go)
    {
        // The true argument keeps components on an inactive object; the filter then drops children
        // and any component not of the game's assembly, such as Image or Button.
        return go.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.gameObject == go && c.GetType().Assembly == typeof(GameState).Assembly).ToArray();
    }

    public static GameObject Screen(GameState gs, string name)
    {
        // The name must be a GameUI field; otherwise GetField returns null and this throws.
        return (GameObject)typeof(GameUI).GetField(name).GetValue(gs.gameUI);
    }

    /// <summary>
    /// The child of that name, made if it is not there yet.
    /// </summary>
    public static GameObject Node(Transform parent, string name)
    {
        // A child already present is returned as it is, so calling Node twice with the same name
        // yields one object.
        Transform child = parent.Find(name);
        if (child != null)
        {
            return child.gameObject;
        }
        GameObject go = new GameObject(name);
        // Parenting with false keeps the new object's local position, rotation and scale at their
        // defaults.
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Each name is found or created in turn; "InfoBg/ButtonSpin" makes InfoBg under the root if
    /// missing, then ButtonSpin under it.
    /// </summary>
    public static GameObject Path(Transform root, string path)
    {
        foreach (string name in path.Split('/'))
        {
            root = Node(root, name).transform;
        }
        return root.gameObject;
    }

    static Component Add(GameObject go, Type type)
    {
        // A component of that type already on the object is returned instead of adding a second
        // one.
        Component existing = (Component)typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(go, null);
        // Builds AddComponent<T> for the runtime type, since the type is known only as a Type
        // value.
        return existing != null ? existing : (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
    }

    static GameObject Text(GameObject go)
    {
        // Returns the object, not the text, so calls can be chained with Node or Path.
        Add(go, typeof(TextMeshProUGUI));
        return go;
    }

    static GameObject Dialog(GameObject go)
    {
        // A UIDialogue already on the object is reused, so screens given one by the screens table
        // do not get a second.
        UIDialogue dialog = (UIDialogue)Add(go, typeof(UIDialogue));
        // BgImage is found if the paths table made it; its children are then inside the dialog's
        // panel.
        dialog.dialogue = Node(go.transform, "BgImage");
        dialog.background = Node(go.transform, "Background");
        // The background gets an Image; Player's Reachable treats the topmost dialog as covering
        // whatever lies under it.
        dialog.background.AddComponent<Image>();
        return go;
    }

    static UIToggle Toggle(Transform parent, string name, string label)
    {
        GameObject go = Node(parent, name);
        // The label and the two state texts are children made through Node and Path, each with a
        // text component.
        Text(Node(go.transform, "Label")).GetComponent<TextMeshProUGUI>().text = label;
        Text(Path(go.transform, "ImageOn/TextOn")).GetComponent<TextMeshProUGUI>().text = "开";
        Text(Path(go.transform, "ImageOff/TextOff")).GetComponent<TextMeshProUGUI>().text = "关";
        // UIToggle goes on the named object, the one the settings fields point to.
        return go.AddComponent<UIToggle>();
    }

    /// <summary>
    /// Fills each empty public field of a game component with a child named after the field:
    /// objects, widgets and arrays of them, and blank assets.
    /// </summary>
    public static void Wire(Component component)
    {
        // Walks from the concrete type up to MonoBehaviour; DeclaredOnly makes each level list
        // only its own fields, so no field is visited twice.
        for (Type type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                // Reads the current value so that fields already set, by BuildScreens or by the
                // script, are kept.
                object value = field.GetValue(component);
                // A Unity object is tested with its own != so a destroyed object also counts as
                // empty; a boxed value type is never null, so value fields are skipped.
                if (value is UnityEngine.Object unityObject ? unityObject != null : value != null)
                {
                    continue;
                }
                Type fieldType = field.FieldType;
                if (fieldType.IsArray)
                {
                    // A null array gets eight elements, each made as a child named after the field
                    // plus its index: a GameObject[] field named x gets x0 to x7.
                    Array array = Array.CreateInstance(fieldType.GetElementType(), 8);
                    for (int i = 0; i < array.Length; i++)
                    {
                        array.SetValue(Make(component.transform, field.Name + i, fieldType.GetElementType()), i);
                    }
                    field.SetValue(component, array);
                }
                else
                {
                    // A single field gets one child or asset named after the field; strings get an
                    // empty string.
                    field.SetValue(component, Make(component.transform, field.Name, fieldType));
                }
            }
        }
    }

    static object Make(Transform parent, string name, Type type)
    {
        // A GameObject field becomes a child with an Image, so it is a UI object of its own.
        if (type == typeof(GameObject))
        {
            GameObject go = Node(parent, name);
            Add(go, typeof(Image));
            return go;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            GameObject go = Node(parent, name);
            // Transform fields get the child's own transform; no component is added.
            if (type == typeof(Transform) || type == typeof(RectTransform))
            {
                return go.transform;
            }
            if (type == typeof(Button))
            {
                // A Button gets an Image and a Text child before the Button itself, as for a scene
                // button.
                Add(go, typeof(Image));
                Text(Node(go.transform, "Text"));
            }
            // Add reuses an existing component, so a field pointing at an already built object is
            // not doubled.
            Component component = Add(go, type);
            if (type.Assembly == typeof(GameState).Assembly)
            {
                // A game component is wired in turn, so its own fields get children under it.
                Wire(component);
            }
            return component;
        }
        if (type == typeof(AudioClip))
        {
            // An audio clip is made with the field's name.
            return new AudioClip(name, 0.5f);
        }
        if (type == typeof(string))
        {
            // An empty string keeps text fields non-null.
            return string.Empty;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            // Other Unity assets, such as materials, are made with their parameterless
            // constructor.
            return Activator.CreateInstance(type);
        }
        // Value types get their default; any other reference type stays null, so Wire writes null
        // back to it.
        return type.IsValueType ? Activator.CreateInstance(type) : null;
    }
}
