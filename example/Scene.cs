using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SA.Android.Vending.Billing;
using TMPro;
using UnityEngine;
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
        ("UIGameOver", "ButtonVending", gameState.Vending, "ButtonVending"),
        ("UIGameOver", "ButtonSpinNow", gameState.Vending, null),
        ("UISettings", "ButtonStore", gameState.Store, null),
    };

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
        Host.Reset();
        PlayerPrefs.path = savePath;
        foreach (var product in storeProducts)
        {
            AN_Billing.products.Add(new AN_Product(product.id, product.price));
        }
        foreach (var message in newsMessages)
        {
            ElmeMex.Newsfeed.NewsfeedServer.Post(message.id, message.text, message.urgent);
        }
        RegisterPrefabs();

        GameObject root = new GameObject("Scene");
        root.SetActive(false);
        // Made first, so its Start builds the sound pool before GameState.Start opens the menu.
        SoundManager sound = Node(root.transform, "SoundManager").AddComponent<SoundManager>();
        sound.sfxs = new GameObject[0];
        Wire(sound);
        GameState gs = Node(root.transform, "GameState").AddComponent<GameState>();
        gs.music = gs.gameObject.AddComponent<AudioSource>();
        gs.music.clip = new AudioClip("music", 120f);
        gs.music.loop = true;

        gs.gameUI = Node(root.transform, "Canvas").AddComponent<GameUI>();
        Wire(gs.gameUI);
        foreach (var screen in screens)
        {
            GameObject go = (GameObject)typeof(GameUI).GetField(screen.Key).GetValue(gs.gameUI);
            foreach (Type type in screen.Value)
            {
                Add(go, type);
            }
        }
        foreach (var screenPaths in paths)
        {
            foreach (string path in screenPaths.Value)
            {
                Text(Path(Screen(gs, screenPaths.Key).transform, path));
            }
        }
        BuildScreens(gs);
        foreach (var screen in screens.Keys)
        {
            foreach (MonoBehaviour component in Components(Screen(gs, screen)))
            {
                Wire(component);
            }
        }
        foreach (var transition in transitions)
        {
            GameObject button = Path(Screen(gs, transition.screen).transform, transition.child);
            Make(button.transform.parent, button.name, typeof(Button));
            if (transition.handler != null)
            {
                Component screen = Components(Screen(gs, transition.screen))[0];
                MethodInfo handler = screen.GetType().GetMethod(transition.handler);
                button.GetComponent<Button>().onClick.AddListener(() => handler.Invoke(screen, null));
            }
            button.AddComponent<StateTransition>().selection = transition.state;
            button.AddComponent<ButtonSquash>();
        }
        gs.uiGame = gs.gameUI.UIGame.GetComponent<UIGame>();

        gs.environment = Node(root.transform, "Environment");
        gs.environment.AddComponent<AudioSource>().clip = new AudioClip("ambience", 60f);
        gs.clouds = Node(root.transform, "Clouds");

        Ramp ramp = Node(root.transform, "Ramp").AddComponent<Ramp>();
        ramp.lanes = new GameObject[3];
        ramp.rampBounds = new BoxCollider2D[3];
        ramp.cameraBounds = new BoxCollider2D[3];
        for (int lane = 0; lane < 3; lane++)
        {
            ramp.lanes[lane] = Node(ramp.transform, "Lane" + lane);
            ramp.lanes[lane].transform.localPosition = new Vector3(0, 0, lane * 3f);
            ramp.rampBounds[lane] = Node(ramp.lanes[lane].transform, "RampBounds").AddComponent<BoxCollider2D>();
            ramp.rampBounds[lane].size = new Vector2(ramp.width, 12f);
            ramp.rampBounds[lane].offset = new Vector2(0, 6f);
            ramp.cameraBounds[lane] = Node(ramp.lanes[lane].transform, "CameraBounds").AddComponent<BoxCollider2D>();
            ramp.cameraBounds[lane].size = new Vector2(ramp.width * 0.6f, 8f);
            ramp.cameraBounds[lane].offset = new Vector2(0, 5f);
        }

        Board board = Node(root.transform, "Player").AddComponent<Board>();
        board.gameObject.layer = 8;
        board.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        board.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        board.ramp = ramp;
        board.model = Node(board.transform, "Model");
        board.model.AddComponent<MeshFilter>();
        board.model.AddComponent<MeshRenderer>();
        board.boardSfx = board.gameObject.AddComponent<AudioSource>();
        board.boardSfx.clip = new AudioClip("board", 1f);
        gs.board = board;
        gs.playerMask = 1 << board.gameObject.layer;

        Pickup pickup = Node(root.transform, "Pickup").AddComponent<Pickup>();
        pickup.gameObject.SetActive(false);
        pickup.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        pickup.model = Node(pickup.transform, "Model");
        pickup.particle = Node(pickup.transform, "Particle").AddComponent<MeshRenderer>();
        pickup.particle.sharedMaterial = new Material();
        gs.pickupPrefab = pickup;

        GameObject cameraObject = Node(root.transform, "MainCamera");
        gs.mainCamera = cameraObject.AddComponent<Camera>();
        MainCamera mainCamera = cameraObject.AddComponent<MainCamera>();
        cameraObject.AddComponent<DepthTexture>();
        cameraObject.AddComponent<EnableCameraDepthInForward>();
        mainCamera.target = board.gameObject;
        mainCamera.cameraBounds = ramp.cameraBounds[0];
        mainCamera.rampBounds = ramp.rampBounds[0];

        Node(root.transform, "Tapjoy").AddComponent<TapjoyUnity.Internal.TapjoyUnityInit>();

        root.SetActive(true);
        Host.SceneLoaded();
        return gs;
    }

    /// <summary>
    /// The screens' links that are more than a plain widget: dialogs, toggles, the trick buttons and
    /// the tutorial steps, the vending machine.
    /// </summary>
    static void BuildScreens(GameState gs)
    {
        GameUI ui = gs.gameUI;
        Data data = new Data();
        foreach (UIDialogue dialog in ui.GetComponentsInChildren<UIDialogue>(true))
        {
            Dialog(dialog.gameObject);
        }

        UIGame game = ui.UIGame.GetComponent<UIGame>();
        game.UIPause = Dialog(Path(game.transform, "UIPause"));
        Path(game.transform, "UIPause/BgImage/ButtonContinue").AddComponent<Button>().onClick.AddListener(() => { game.UIPause.GetComponent<UIDialogue>().Close(); game.UnpauseButon(); });
        game.UITutorial = Path(game.transform, "UITutorial");
        game.tutorialSteps = Enumerable.Range(1, 5).Select(i => Path(game.transform, "UITutorial/Step0" + i)).ToArray();
        game.continueText = Path(game.transform, "UITutorial/Step04/ContinueText");
        game.blink = Node(game.transform, "Blink").AddComponent<Blink>();
        game.blink.target = game.continueText;
        game.hypeInfo = Path(game.transform, "hypeInfo");
        game.stepCombineTricks = Path(game.transform, "StepCombineTricks");
        game.stepNewTrick = Path(game.transform, "StepNewTrick");
        Path(game.transform, "TrickInfo_OLD").SetActive(false);
        game.trickInfo = Node(game.transform, "trickInfo");
        game.trickName = (TextMeshProUGUI)Make(game.trickInfo.transform, "trickName", typeof(TextMeshProUGUI));
        game.trickScore = (TextMeshProUGUI)Make(game.trickInfo.transform, "trickScore", typeof(TextMeshProUGUI));
        game.trickMultiplier = (TextMeshProUGUI)Make(game.trickInfo.transform, "trickMultiplier", typeof(TextMeshProUGUI));
        game.pickupText = Path(game.transform, "PickupsText").GetComponent<TextMeshProUGUI>();
        game.trickButtons = new GameObject[data.tricks.Count];
        for (int i = 0; i < game.trickButtons.Length; i++)
        {
            int index = i;
            game.trickButtons[i] = Node(Node(game.transform, "trickButtonsHolder").transform, "TrickButton" + i);
            game.trickButtons[i].AddComponent<Button>().onClick.AddListener(() => gs.board.TrickButton(index));
        }

        UIGameOver gameOver = ui.UIGameOver.GetComponent<UIGameOver>();
        gameOver.UIPerformanceBoost = Dialog(Node(gameOver.transform, "UIPerformanceBoost"));
        gameOver.infoHolder = Path(gameOver.transform, "InfoHolder");
        gameOver.buttonSpinNow = Path(gameOver.transform, "ButtonSpinNow");
        gameOver.buttonSpinNowText = Path(gameOver.transform, "ButtonSpinNow/SpinText").GetComponent<TextMeshProUGUI>();
        gameOver.vendingTutorialText = Path(gameOver.transform, "StepVending/VendingTutorialText");
        gameOver.vendingTutorial = new[] { Path(gameOver.transform, "StepVending") };
        gameOver.buttons = new[] { "ButtonPlay", "MainMenuButton", "ButtonVending", "ButtonSpinNow" }.Select(b => Node(gameOver.transform, b)).ToArray();

        UIMainMenu mainMenu = ui.UIMainMenu.GetComponent<UIMainMenu>();
        mainMenu.pinataButton = Path(mainMenu.transform, "pinataButton");

        UICharacter character = ui.UICharacter.GetComponent<UICharacter>();
        character.UISetName = Dialog(Node(character.transform, "UISetName"));
        character.priceText = (TextMeshProUGUI)Make(Node(character.transform, "buyButton").transform, "priceText", typeof(TextMeshProUGUI));

        UITrick trick = ui.UITrick.GetComponent<UITrick>();
        trick.activateTrickToggle = Path(trick.transform, "BgImage/ButtonToggleHolder/ActivateTrickToggle").AddComponent<UIToggle>();
        trick.toggleButton = Path(trick.transform, "BgImage/ButtonToggleHolder");
        trick.trickOffsets = new float[data.tricks.Count];

        UIMap map = ui.UIMap.GetComponent<UIMap>();
        map.mapLocations = data.locations.Select((l, i) => Node(map.transform, "MapLocation" + i)).ToArray();

        UIVending vending = ui.UIVending.GetComponent<UIVending>();
        vending.UISpinWithCash = Dialog(Node(vending.transform, "UISpinWithCash"));
        vending.UIPrize = Node(vending.transform, "UIPrize");
        UIPrizeDialogue prize = vending.UIPrize.AddComponent<UIPrizeDialogue>();
        prize.dialogue = Path(vending.UIPrize.transform, "BgImage");
        prize.prizeNameText = Path(vending.UIPrize.transform, "BgImage/NameText").GetComponent<TextMeshProUGUI>();
        prize.prizeTypeText = Path(vending.UIPrize.transform, "BgImage/InfoText").GetComponent<TextMeshProUGUI>();
        prize.exraInfoText = Path(vending.UIPrize.transform, "BgImage/ExtraInfoText").GetComponent<TextMeshProUGUI>();
        prize.syncInfoText = Path(vending.UIPrize.transform, "SyncInfoText").GetComponent<TextMeshProUGUI>();
        Wire(prize);
        vending.vendingMachine = Node(vending.transform, "VendingMachine");
        vending.vendingMachine.AddComponent<VendingMachine>();
        vending.vendingMachine.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(new AnimationClip("EnterScene", 1.5f), new AnimationClip("prize", 2f));
        vending.vendingSfxLoop = vending.gameObject.AddComponent<AudioSource>();
        vending.vendingSfxLoop.clip = new AudioClip("vendingLoop", 4f);
        vending.vendingSfxLoop.loop = true;

        UIDeck deck = ui.UIDeck.GetComponent<UIDeck>();
        deck.deck = Path(deck.transform, "Deck");
        deck.buttonHome = (Button)Make(deck.transform.Find("Deck"), "ButtonHome", typeof(Button));
        deck.buttonMap = (Button)Make(deck.transform.Find("Deck"), "ButtonMap", typeof(Button));
        deck.buttonCharacters = (Button)Make(deck.transform.Find("Deck"), "ButtonCharacter", typeof(Button));
        deck.buttonBoards = (Button)Make(deck.transform.Find("Deck"), "ButtonBoards", typeof(Button));
        deck.buttonTricks = (Button)Make(deck.transform.Find("Deck"), "ButtonTricks", typeof(Button));

        UISettings settings = ui.UISettings.GetComponent<UISettings>();
        settings.soundToggle = Toggle(settings.transform, "SoundToggle", "声音");
        settings.musicToggle = Toggle(settings.transform, "MusicToggle", "音乐");
        settings.leftHandedToggle = Toggle(settings.transform, "LeftHandedToggle", "左手");

        UIDebug debug = ui.UIDebug.GetComponent<UIDebug>();
        debug.pages = new[] { Node(debug.transform, "Page1"), Node(debug.transform, "Page2") };

        ui.UIPinata.GetComponent<UIPinata>().infoText = Path(ui.UIPinata.transform, "BgImage/Image/InfoText").GetComponent<TextMeshProUGUI>();

        // The training banner's text is inside the banner, so it shows with it.
        ui.trainingNotificationText = Text(Path(ui.UITrainingNotification.transform, "notification/InfoText")).GetComponent<TextMeshProUGUI>();
    }

    static void RegisterPrefabs()
    {
        foreach (string button in new[] { "CharacterButton", "MapButton", "TrickButton", "BoardButton", "StoreButton" })
        {
            GameObject item = new GameObject(button);
            item.SetActive(false);
            Wire(item.AddComponent<ShopButton>());
            Resources.Register(GameState.prefabsPath + button, item);
        }
        GameObject navigation = new GameObject("MapNavigationImage");
        navigation.SetActive(false);
        navigation.AddComponent<Image>();
        Resources.Register(GameState.prefabsPath + "MapNavigationImage", navigation);
        Resources.Register(GameState.animationControllerPath + "TricksAnimatorController", new RuntimeAnimatorController(new AnimationClip("Tricks", 1f)));

        foreach (string prefab in new Data().characters.Select(c => c.prefab_name))
        {
            GameObject model = new GameObject(prefab);
            model.SetActive(false);
            GameCharacter character = model.AddComponent<GameCharacter>();
            character.target = Node(model.transform, "Target").transform;
            character.board = Node(model.transform, "Board");
            character.board.AddComponent<MeshFilter>();
            character.board.AddComponent<MeshRenderer>();
            character.boardSkeleton = Node(model.transform, "BoardSkeleton");
            character.characterBase = Node(model.transform, "Base").AddComponent<SkinnedMeshRenderer>();
            AnimationClip handplant = new AnimationClip("handplant", 1f);
            handplant.AddEvent(new AnimationEvent { functionName = "HandPlantFinished", time = 1f });
            model.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(new AnimationClip("Idle", 1f), handplant);
            Resources.Register(GameState.prefabsPath + prefab, model);
        }
        foreach (string prefab in new Data().boards.Select(b => b.prefab_name))
        {
            GameObject model = new GameObject(prefab);
            model.SetActive(false);
            model.AddComponent<MeshFilter>().mesh = new Mesh();
            model.AddComponent<MeshRenderer>().sharedMaterial = new Material();
            Resources.Register(GameState.prefabsPath + prefab, model);
        }
        foreach (string prefab in locationModels)
        {
            GameObject model = new GameObject(prefab);
            model.SetActive(false);
            Resources.Register(GameState.prefabsPath + prefab, model);
        }
    }

    /// <summary>
    /// The game's behaviours on the object itself, in the order they were added.
    /// </summary>
    public static MonoBehaviour[] Components(GameObject go)
    {
        return go.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.gameObject == go && c.GetType().Assembly == typeof(GameState).Assembly).ToArray();
    }

    public static GameObject Screen(GameState gs, string name)
    {
        return (GameObject)typeof(GameUI).GetField(name).GetValue(gs.gameUI);
    }

    /// <summary>
    /// The child of that name, made if it is not there yet.
    /// </summary>
    public static GameObject Node(Transform parent, string name)
    {
        Transform child = parent.Find(name);
        if (child != null)
        {
            return child.gameObject;
        }
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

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
        Component existing = (Component)typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(go, null);
        return existing != null ? existing : (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
    }

    static GameObject Text(GameObject go)
    {
        Add(go, typeof(TextMeshProUGUI));
        return go;
    }

    static GameObject Dialog(GameObject go)
    {
        UIDialogue dialog = (UIDialogue)Add(go, typeof(UIDialogue));
        dialog.dialogue = Node(go.transform, "BgImage");
        dialog.background = Node(go.transform, "Background");
        dialog.background.AddComponent<Image>();
        return go;
    }

    static UIToggle Toggle(Transform parent, string name, string label)
    {
        GameObject go = Node(parent, name);
        Text(Node(go.transform, "Label")).GetComponent<TextMeshProUGUI>().text = label;
        Text(Path(go.transform, "ImageOn/TextOn")).GetComponent<TextMeshProUGUI>().text = "开";
        Text(Path(go.transform, "ImageOff/TextOff")).GetComponent<TextMeshProUGUI>().text = "关";
        return go.AddComponent<UIToggle>();
    }

    /// <summary>
    /// Fills each empty public field of a game component with a child named after the field:
    /// objects, widgets and arrays of them, and blank assets.
    /// </summary>
    public static void Wire(Component component)
    {
        for (Type type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                object value = field.GetValue(component);
                if (value is UnityEngine.Object unityObject ? unityObject != null : value != null)
                {
                    continue;
                }
                Type fieldType = field.FieldType;
                if (fieldType.IsArray)
                {
                    Array array = Array.CreateInstance(fieldType.GetElementType(), 8);
                    for (int i = 0; i < array.Length; i++)
                    {
                        array.SetValue(Make(component.transform, field.Name + i, fieldType.GetElementType()), i);
                    }
                    field.SetValue(component, array);
                }
                else
                {
                    field.SetValue(component, Make(component.transform, field.Name, fieldType));
                }
            }
        }
    }

    static object Make(Transform parent, string name, Type type)
    {
        if (type == typeof(GameObject))
        {
            GameObject go = Node(parent, name);
            Add(go, typeof(Image));
            return go;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            GameObject go = Node(parent, name);
            if (type == typeof(Transform) || type == typeof(RectTransform))
            {
                return go.transform;
            }
            if (type == typeof(Button))
            {
                Add(go, typeof(Image));
                Text(Node(go.transform, "Text"));
            }
            Component component = Add(go, type);
            if (type.Assembly == typeof(GameState).Assembly)
            {
                Wire(component);
            }
            return component;
        }
        if (type == typeof(AudioClip))
        {
            return new AudioClip(name, 0.5f);
        }
        if (type == typeof(string))
        {
            return string.Empty;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            return Activator.CreateInstance(type);
        }
        return type.IsValueType ? Activator.CreateInstance(type) : null;
    }
}
