/*
 * Drives which screen panels are visible, in response to requested game states. Awake hides every
 * panel except the loading screen, and Start then rewrites the text and layout of several dialogs.
 * ChangeState starts ChangeStateCoroutine, which looks up the current state in a fixed transition
 * table. It turns off the old state's panel and turns on the new one; each enabling method reports
 * the new state to GameState.Instance.ChangeGameState and sets the deck, currency bar and
 * environment audio. Separate Show methods open dialogs and notifications over whatever screen is
 * active.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class GameUI : MonoBehaviour
{
    /// <summary>
    /// Not touched by DisableAll or by any state method, so it keeps whatever active state it has
    /// in the scene.
    /// </summary>
    public GameObject UIPadding;
    /// <summary>
    /// Each of these must be assigned in the inspector. DisableAll, the state methods and the
    /// Start-time text edits call them without null checks, and a missing reference throws
    /// NullReferenceException.
    /// </summary>
    public GameObject UIGame, UIGameWorld, UIGameOver, UIDebug, UICurrency, UICharacter, UITrick, UIBoard, UIMap, UIVending, UINotEnoughCoins, UINotEnoughGems, UIVideoAd, UIStore, UIHelpPoints, UIBoostNotification, UISettings, UIOther, UISaveMe, UIDeck, UILoadingScreen, UITrainingNotification, UIGDPR, UIPurchase, UIRateUs, UIPinata, UIPinataNotification;
    public GameObject UIMainMenu;
    /// <summary>
    /// Receives the "+N" reward label each time the not-enough-coins dialog opens.
    /// </summary>
    public TextMeshProUGUI notEnoughCoinsAdValueText;
    /// <summary>
    /// Receives the caller's message in ShowTrainingFinishedNotification.
    /// </summary>
    public TextMeshProUGUI trainingNotificationText;

    /// <summary>
    /// Runs before Start, so the Find-based text edits in Start operate on panels that are already
    /// inactive. Transform.Find still locates children of inactive objects, so those edits succeed.
    /// </summary>
    void Awake()
    {
        // Clears every panel, including the main menu, so that only the loading screen is visible
        // until the first ChangeState call.
        DisableAll();
        UILoadingScreen.SetActive(true);
    }

    /// <summary>
    /// UIPadding is the one serialized panel not listed here. Its visibility is left to the scene.
    /// </summary>
    void DisableAll()
    {
        UIGame.SetActive(false);
        UIGameWorld.SetActive(false);
        UIGameOver.SetActive(false);
        UIDebug.SetActive(false);
        UIMainMenu.SetActive(false);
        UICurrency.SetActive(false);
        UICharacter.SetActive(false);
        UITrick.SetActive(false);
        UIBoard.SetActive(false);
        UIMap.SetActive(false);
        UIVending.SetActive(false);
        UINotEnoughCoins.SetActive(false);
        UINotEnoughGems.SetActive(false);
        UIVideoAd.SetActive(false);
        UIStore.SetActive(false);
        UIHelpPoints.SetActive(false);
        UIBoostNotification.SetActive(false);
        UISettings.SetActive(false);
        UIOther.SetActive(false);
        UISaveMe.SetActive(false);
        UIDeck.SetActive(false);
        UILoadingScreen.SetActive(false);
        UITrainingNotification.SetActive(false);
        UIGDPR.SetActive(false);
        UIPurchase.SetActive(false);
        UIRateUs.SetActive(false);
        UIPinata.SetActive(false);
        UIPinataNotification.SetActive(false);
    }

    /// <summary>
    /// Called once after Awake. It overwrites the inspector-authored labels with fixed Chinese
    /// strings and hides or moves some buttons before any dialog is first shown.
    /// </summary>
    void Start()
    {
        OnChinesizationNotEnoughCoins();
        OnChinesizationNotEnoughGems();
        OnChinesizationHelp();
        OnChinesizationPinata();
        OnChinesizationUIPinata();
    }

    /// <summary>
    /// A request for gameState.Start is ignored entirely: no panels change, no previous state is
    /// recorded and the music is left alone. StartCoroutine runs the coroutine body synchronously
    /// up to its first yield, so the panel swap and the state report finish before the music switch
    /// below.
    /// </summary>
    public void ChangeState(gameState _state)
    {
        if (_state != gameState.Start)
        {
            StartCoroutine(ChangeStateCoroutine(_state));
            // Music fades out during the play-related states (Game, SaveMe, GameOver, Pinata) and
            // fades back in for every other target. Nothing happens when music is off.
            if (GameState.Instance.musicOn)
            {
                switch (_state)
                {
                    case gameState.Game:
                    case gameState.SaveMe:
                    case gameState.GameOver:
                    case gameState.Pinata:
                        GameState.Instance.FadeOutMusic();
                        break;
                    default:
                        GameState.Instance.FadeInMusic();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Works as a transition table keyed on the current state, then the target. Pairs that are not
    /// listed change no panels, but previousGameState is still overwritten. In every listed pair
    /// the old panel is disabled before the new one is enabled. This order matters because both
    /// calls touch UICurrency. For example, MainMenu to Character runs MainMenu(false), which hides
    /// the currency bar, and then Character(true), which shows it again; the reverse order would
    /// leave it hidden.
    /// </summary>
    public IEnumerator ChangeStateCoroutine(gameState _state)
    {
        // Saved before any enabling method runs, because those methods call ChangeGameState, which
        // can replace currentGameState.
        GameState.previousGameState = GameState.currentGameState;
        Debug.Log("ChangeState :" + _state.ToString() + " from " + GameState.currentGameState);

        // From Start, only MainMenu is accepted; any other target leaves the loading screen as it
        // is.
        if (GameState.currentGameState == gameState.Start)
        {
            if (_state == gameState.MainMenu)
            {
                MainMenu(true);
            }
        }
        else if (GameState.currentGameState == gameState.MainMenu)
        {
            if (_state == gameState.Game)
            {
                MainMenu(false);
                Game(true);
            }
            else if (_state == gameState.Debug)
            {
                MainMenu(false);
                DebugUI(true);
            }
            else if (_state == gameState.Character)
            {
                MainMenu(false);
                Character(true);
            }
            else if (_state == gameState.Board)
            {
                MainMenu(false);
                Board(true);
            }
            else if (_state == gameState.Vending)
            {
                MainMenu(false);
                Vending(true);
            }
            else if (_state == gameState.Map)
            {
                MainMenu(false);
                Map(true);
            }
            else if (_state == gameState.Store)
            {
                MainMenu(false);
                Store(true);
            }
            else if (_state == gameState.Settings)
            {
                MainMenu(false);
                Settings(true);
            }
            else if (_state == gameState.Trick)
            {
                MainMenu(false);
                Trick(true);
            }
        }
        else if (GameState.currentGameState == gameState.Game)
        {
            if (_state == gameState.GameOver)
            {
                Game(false);
                GameOver(true);
            }
            else if (_state == gameState.MainMenu)
            {
                Game(false);
                MainMenu(true);
            }
            else if (_state == gameState.SaveMe)
            {
                Game(false);
                SaveMe(true);
            }
            else if (_state == gameState.Pinata)
            {
                Game(false);
                Pinata(true);
            }
        }
        else if (GameState.currentGameState == gameState.GameOver)
        {
            if (_state == gameState.Game)
            {
                GameOver(false);
                Game(true);
            }
            else if (_state == gameState.MainMenu)
            {
                GameOver(false);
                MainMenu(true);
            }
            else if (_state == gameState.Character)
            {
                GameOver(false);
                Character(true);
            }
            else if (_state == gameState.Board)
            {
                GameOver(false);
                Board(true);
            }
            else if (_state == gameState.Map)
            {
                GameOver(false);
                Map(true);
            }
            else if (_state == gameState.Vending)
            {
                GameOver(false);
                Vending(true);
            }
            else if (_state == gameState.Trick)
            {
                GameOver(false);
                Trick(true);
            }
            else if (_state == gameState.Store)
            {
                GameOver(false);
                Store(true);
            }
        }
        else if (GameState.currentGameState == gameState.Character)
        {
            if (_state == gameState.MainMenu)
            {
                Character(false);
                MainMenu(true);
            }
            else if (_state == gameState.GameOver)
            {
                Character(false);
                GameOver(true);
            }
            else if (_state == gameState.Vending)
            {
                Character(false);
                Vending(true);
            }
            else if (_state == gameState.Trick)
            {
                Character(false);
                Trick(true);
            }
            else if (_state == gameState.Board)
            {
                Character(false);
                Board(true);
            }
            else if (_state == gameState.Map)
            {
                Character(false);
                Map(true);
            }
            else if (_state == gameState.Store)
            {
                Character(false);
                Store(true);
            }
        }
        else if (GameState.currentGameState == gameState.Board)
        {
            if (_state == gameState.MainMenu)
            {
                Board(false);
                MainMenu(true);
            }
            else if (_state == gameState.GameOver)
            {
                Board(false);
                GameOver(true);
            }
            else if (_state == gameState.Vending)
            {
                Board(false);
                Vending(true);
            }
            else if (_state == gameState.Trick)
            {
                Board(false);
                Trick(true);
            }
            else if (_state == gameState.Character)
            {
                Board(false);
                Character(true);
            }
            else if (_state == gameState.Map)
            {
                Board(false);
                Map(true);
            }
            else if (_state == gameState.Store)
            {
                Board(false);
                Store(true);
            }
        }
        else if (GameState.currentGameState == gameState.Trick)
        {
            if (_state == gameState.MainMenu)
            {
                Trick(false);
                MainMenu(true);
            }
            else if (_state == gameState.GameOver)
            {
                Trick(false);
                GameOver(true);
            }
            else if (_state == gameState.Board)
            {
                Trick(false);
                Board(true);
            }
            else if (_state == gameState.Character)
            {
                Trick(false);
                Character(true);
            }
            else if (_state == gameState.Map)
            {
                Trick(false);
                Map(true);
            }
            else if (_state == gameState.Store)
            {
                Trick(false);
                Store(true);
            }
            else if (_state == gameState.Vending)
            {
                Trick(false);
                Vending(true);
            }
        }
        else if (GameState.currentGameState == gameState.Map)
        {
            if (_state == gameState.MainMenu)
            {
                Map(false);
                MainMenu(true);
            }
            else if (_state == gameState.GameOver)
            {
                Map(false);
                GameOver(true);
            }
            else if (_state == gameState.Vending)
            {
                Map(false);
                Vending(true);
            }
            else if (_state == gameState.Trick)
            {
                Map(false);
                Trick(true);
            }
            else if (_state == gameState.Board)
            {
                Map(false);
                Board(true);
            }
            else if (_state == gameState.Character)
            {
                Map(false);
                Character(true);
            }
            else if (_state == gameState.Store)
            {
                Map(false);
                Store(true);
            }
        }
        else if (GameState.currentGameState == gameState.Vending)
        {
            if (_state == gameState.MainMenu)
            {
                Vending(false);
                MainMenu(true);
            }
            else if (_state == gameState.Character)
            {
                Vending(false);
                Character(true);
            }
            else if (_state == gameState.Board)
            {
                Vending(false);
                Board(true);
            }
            else if (_state == gameState.Trick)
            {
                Vending(false);
                Trick(true);
            }
            else if (_state == gameState.Map)
            {
                Vending(false);
                Map(true);
            }
            else if (_state == gameState.Store)
            {
                Vending(false);
                Store(true);
            }
            else if (_state == gameState.GameOver)
            {
                Vending(false);
                GameOver(true);
            }

        }
        else if (GameState.currentGameState == gameState.Store)
        {
            if (_state == gameState.MainMenu)
            {
                Store(false);
                MainMenu(true);
            }
            else if (_state == gameState.Character)
            {
                Store(false);
                Character(true);
            }
            else if (_state == gameState.Board)
            {
                Store(false);
                Board(true);
            }
            else if (_state == gameState.Trick)
            {
                Store(false);
                Trick(true);
            }
            else if (_state == gameState.Map)
            {
                Store(false);
                Map(true);
            }
            else if (_state == gameState.Vending)
            {
                Store(false);
                Vending(true);
            }
            else if (_state == gameState.Settings)
            {
                Store(false);
                Settings(true);
            }
            else if (_state == gameState.GameOver)
            {
                Store(false);
                GameOver(true);
            }
        }
        else if (GameState.currentGameState == gameState.Settings)
        {
            if (_state == gameState.MainMenu)
            {
                Settings(false);
                MainMenu(true);
            }
            else if (_state == gameState.Store)
            {
                Settings(false);
                Store(true);
            }
            else if (_state == gameState.Other)
            {
                Settings(false);
                Other(true);
            }
        }
        else if (GameState.currentGameState == gameState.Other)
        {
            if (_state == gameState.Settings)
            {
                Other(false);
                Settings(true);
            }
        }
        else if (GameState.currentGameState == gameState.SaveMe)
        {
            if (_state == gameState.Game)
            {
                SaveMe(false);
                Game(true);
            }
            else if (_state == gameState.GameOver)
            {
                SaveMe(false);
                GameOver(true);
            }
            else if (_state == gameState.Pinata)
            {
                SaveMe(false);
                Pinata(true);
            }
        }
        else if (GameState.currentGameState == gameState.Pinata)
        {
            if (_state == gameState.GameOver)
            {
                Pinata(false);
                GameOver(true);
            }
        }
        else if (GameState.currentGameState == gameState.Debug)
        {
            if (_state == gameState.MainMenu)
            {
                DebugUI(false);
                MainMenu(true);
            }
        }
        // A single-frame yield; all panel work is already done on the synchronous first step.
        yield return null;
    }

    /// <summary>
    /// Enabling resets the board through GameState.Instance.board.Reset and shows the deck.
    /// Disabling only hides the menu and the currency bar and leaves the deck for the next state to
    /// set.
    /// </summary>
    public void MainMenu(bool _enabled)
    {

        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.MainMenu);
            GameState.Instance.board.Reset();
            UIDeck.GetComponent<UIDeck>().Show();
        }
        UIMainMenu.SetActive(_enabled);
        UICurrency.SetActive(_enabled);
    }
    /// <summary>
    /// Hides the currency bar itself, because its final lines toggle only the game panels. Enabling
    /// starts the environment AudioSource and disabling stops it, so leaving Game for GameOver
    /// stops the clip and then starts it again.
    /// </summary>
    public void Game(bool _enabled)
    {
        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.Game);
            UIDeck.GetComponent<UIDeck>().Hide();
            UICurrency.SetActive(false);
            GameState.Instance.environment.GetComponent<AudioSource>().Play();
        }
        else
        {
            GameState.Instance.environment.GetComponent<AudioSource>().Stop();
        }
        UIGame.SetActive(_enabled);
        UIGameWorld.SetActive(_enabled);
    }
    /// <summary>
    /// Show is called only after the panel has been activated, so it runs on an active object.
    /// Disabling does not call it.
    /// </summary>
    public void GameOver(bool _enabled)
    {
        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.GameOver);
            UIDeck.GetComponent<UIDeck>().Show();
            GameState.Instance.environment.GetComponent<AudioSource>().Play();
        }
        else
        {
            GameState.Instance.environment.GetComponent<AudioSource>().Stop();
        }
        UIGameOver.SetActive(_enabled);
        UICurrency.SetActive(_enabled);
        if (_enabled)
            UIGameOver.GetComponent<UIGameOver>().Show();
    }

    /// <summary>
    /// Character, Trick, Board and Map all follow one pattern: report the state, show the deck, and
    /// tie the panel and the currency bar to the flag.
    /// </summary>
    public void Character(bool _enabled)
    {
        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.Character);
            UIDeck.GetComponent<UIDeck>().Show();
        }
        UICharacter.SetActive(_enabled);
        UICurrency.SetActive(_enabled);
    }

    public void Trick(bool _enabled)
    {
        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.Trick);
            UIDeck.GetComponent<UIDeck>().Show();
        }
        UITrick.SetActive(_enabled);
        UICurrency.SetActive(_enabled);
    }

    public void Board(bool _enabled)
    {
        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.Board);
            UIDeck.GetComponent<UIDeck>().Show();
        }
        UIBoard.SetActive(_enabled);
        UICurrency.SetActive(_enabled);
    }

    public void Map(bool _enabled)
    {
        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.Map);
            UIDeck.GetComponent<UIDeck>().Show();
        }
        UIMap.SetActive(_enabled);
        UICurrency.SetActive(_enabled);
    }

    /// <summary>
    /// Shows the currency bar but hides the deck. As with GameOver, the panel's own Show runs after
    /// activation.
    /// </summary>
    public void Vending(bool _enabled)
    {
        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.Vending);
            UIDeck.GetComponent<UIDeck>().Hide();
        }
        UIVending.SetActive(_enabled);
        UICurrency.SetActive(_enabled);
        if (_enabled)
            UIVending.GetComponent<UIVending>().Show();
    }

    /// <summary>
    /// The currency bar is hidden whether the store is opened or closed. Leaving the store for a
    /// screen that needs the bar relies on the next enabling method to switch it back on.
    /// </summary>
    public void Store(bool _enabled)
    {
        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.Store);
            UIDeck.GetComponent<UIDeck>().Hide();
        }
        UIStore.SetActive(_enabled);
        UICurrency.SetActive(false);
    }

    /// <summary>
    /// Hides the currency bar and the deck, like Store.
    /// </summary>
    public void Settings(bool _enabled)
    {
        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.Settings);
            UIDeck.GetComponent<UIDeck>().Hide();
        }
        UISettings.SetActive(_enabled);
        UICurrency.SetActive(false);
    }

    /// <summary>
    /// Unlike the other states, Other's Show is called before the panel is set active.
    /// </summary>
    public void Other(bool _enabled)
    {
        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.Other);
            UIOther.GetComponent<UIOther>().Show();
        }
        UIOther.SetActive(_enabled);
        UICurrency.SetActive(false);
    }

    /// <summary>
    /// Opens through the shared UIDialogue component and runs the environment audio the same way
    /// Game does. The currency bar is forced off in both directions.
    /// </summary>
    public void SaveMe(bool _enabled)
    {
        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.SaveMe);
            UISaveMe.GetComponent<UIDialogue>().Show();
            GameState.Instance.environment.GetComponent<AudioSource>().Play();
        }
        else
        {
            GameState.Instance.environment.GetComponent<AudioSource>().Stop();
        }
        UISaveMe.SetActive(_enabled);
        UICurrency.SetActive(false);
    }

    /// <summary>
    /// Same pattern as SaveMe, but for the pinata panel.
    /// </summary>
    public void Pinata(bool _enabled)
    {
        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.Pinata);
            UIPinata.GetComponent<UIDialogue>().Show();
            GameState.Instance.environment.GetComponent<AudioSource>().Play();
        }
        else
        {
            GameState.Instance.environment.GetComponent<AudioSource>().Stop();
        }
        UIPinata.SetActive(_enabled);
        UICurrency.SetActive(false);
    }

    /// <summary>
    /// Refreshes the reward label on every opening so it matches the current value; for example, a
    /// currentAdValue of 50 displays "+50".
    /// </summary>
    public void ShowNotEnoughCoinsDialogue()
    {
        notEnoughCoinsAdValueText.text = "+" + GameState.Instance.currentAdValue.ToString();
        UINotEnoughCoins.GetComponent<UIDialogue>().Show();
    }

    /// <summary>
    /// The gems and help dialogs open as they are, with no text refresh.
    /// </summary>
    public void ShowNotEnoughGemsDialogue()
    {
        UINotEnoughGems.GetComponent<UIDialogue>().Show();
    }

    public void ShowHelpPointsDialogue()
    {
        UIHelpPoints.GetComponent<UIDialogue>().Show();
    }

    /// <summary>
    /// The start and end notifications reuse the same panel and differ only in the sound effect
    /// played at this object's position.
    /// </summary>
    public void ShowPerformanceBoostNotification()
    {
        SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_statBoost_engaged, transform.position);
        UIBoostNotification.GetComponent<UINotification>().Show();
    }

    public void ShowPerformanceBoostFinishedNotification()
    {
        SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_statBoost_ended, transform.position);
        UIBoostNotification.GetComponent<UINotification>().Show();
    }

    /// <summary>
    /// The text is set before Show, so the notification opens already holding the new message.
    /// </summary>
    public void ShowTrainingFinishedNotification(string _info)
    {
        trainingNotificationText.text = _info;
        UITrainingNotification.GetComponent<UINotification>().Show();
    }

    public void ShowPinataNotification()
    {
        UIPinataNotification.GetComponent<UINotification>().Show();
    }

    /// <summary>
    /// Stores the context string on the UIGDPR component before the dialog opens.
    /// </summary>
    public void ShowGDPRDialogue(string _context)
    {
        UIGDPR.GetComponent<UIGDPR>().context = _context;
        UIGDPR.GetComponent<UIDialogue>().Show();

    }

    /// <summary>
    /// Passes the header, info and OK-button flag to UIPurchase.Show. HidePurchaseDialogue closes
    /// the same panel through its UIDialogue component.
    /// </summary>
    public void ShowPurchaseDialogue(string _header, string _info, bool _okButton)
    {
        UIPurchase.GetComponent<UIPurchase>().Show(_header, _info, _okButton);
    }

    /// <summary>
    /// Shows the rating prompt only when all conditions hold: not yet rated, at least 10 games
    /// played, at least one prize won, ratingDate reached, fewer than 3 dismissals, and not already
    /// shown. For example, 12 games, 1 prize, a ratingDate one hour in the past (TotalSeconds
    /// -3600), 2 dismissals and ratingShown false opens the dialog; a third dismissal blocks it.
    /// </summary>
    public void ShowRateUsDialogue()
    {

        // Negative or zero once ratingDate is at or before the current UTC time. ratingDate must
        // therefore be stored as UTC for the comparison to line up.
        TimeSpan timetillrating = GameState.Instance.ratingDate - DateTime.UtcNow;

        if (GameState.Instance.rated == false)
        {
            if (GameState.Instance.gamesPlayed >= 10)
            {
                if (GameState.Instance.prizesWonCount >= 1)
                {
                    if (timetillrating.TotalSeconds <= 0)
                    {
                        if (GameState.Instance.ratingDismissedCount < 3)
                        {
                            if (GameState.Instance.ratingShown == false)
                            {
                                // Init runs before Show so the dialog is prepared before it
                                // becomes visible.
                                UIRateUs.GetComponent<UIRateUs>().Init();
                                UIRateUs.GetComponent<UIDialogue>().Show();
                            }
                        }
                    }
                }
            }
        }
    }

    public void HidePurchaseDialogue()
    {
        UIPurchase.GetComponent<UIDialogue>().Close();
    }

    /// <summary>
    /// Enabling hides the currency bar, but disabling leaves it alone. The only exit from Debug
    /// goes to MainMenu, which turns the bar back on.
    /// </summary>
    public void DebugUI(bool _enabled)
    {
        if (_enabled)
        {
            GameState.Instance.ChangeGameState(gameState.Debug);
            UICurrency.SetActive(false);
        }
        UIDebug.SetActive(_enabled);
    }

    /// <summary>
    /// Plays the tap sound only for the true case of the flag; a call with false does nothing.
    /// </summary>
    public void PlayButtonSfx(bool _up)
    {
        if (_up)
        {
            SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_tapButton, transform.position, 1);
        }
    }

    /// <summary>
    /// This parameterless overload has no effect. The panel switch for Settings happens in the bool
    /// overload.
    /// </summary>
    public void Settings() { }

    #region Chinesization

    /// <summary>
    /// Each path is resolved with transform.Find from the panel root; a renamed or missing child
    /// makes Find return null and the chained GetComponent throw. Elements are hidden by setting
    /// their scale to zero, which makes them invisible while they stay active.
    /// </summary>
    void OnChinesizationNotEnoughCoins()
    {
        UINotEnoughCoins.transform.Find("BgImage/HeaderText").GetComponent<TextMeshProUGUI>().text = "金币不足";
        UINotEnoughCoins.transform.Find("BgImage/InfoText").GetComponent<TextMeshProUGUI>().text = "您的金币已不足，玩游戏获取更多的金币";
        UINotEnoughCoins.transform.Find("BgImage/ButtonVideo/Text").GetComponent<TextMeshProUGUI>().text = "观看视频";
        UINotEnoughCoins.transform.Find("BgImage/ButtonVideo").transform.localScale = Vector3.zero;
        UINotEnoughCoins.transform.Find("BgImage/Image").transform.localScale = Vector3.zero;
        UINotEnoughCoins.transform.Find("BgImage/ButtonStore").transform.localScale = Vector3.zero;
        // Moves the store button to the midpoint between its own position and the video button's.
        // For example, store at (100,0,0) and video at (-100,0,0) puts the store button at
        // (0,0,0). This reads ButtonVideo's position, not its scale, so the zero scale set above
        // does not affect the result.
        UINotEnoughCoins.transform.Find("BgImage/ButtonStore").transform.localPosition = (UINotEnoughCoins.transform.Find("BgImage/ButtonStore").transform.localPosition +
            UINotEnoughCoins.transform.Find("BgImage/ButtonVideo").transform.localPosition) * 0.5f;
        UINotEnoughCoins.transform.Find("BgImage/ButtonStore/Text").GetComponent<TextMeshProUGUI>().text = "商店";
    }
    /// <summary>
    /// Only label text changes here; the help panel's layout is left as it is.
    /// </summary>
    void OnChinesizationHelp()
    {
        UIHelpPoints.transform.Find("BgImage/HeaderText").GetComponent<TextMeshProUGUI>().text = "如何获得高分?";
        UIHelpPoints.transform.Find("BgImage/InfoText").GetComponent<TextMeshProUGUI>().text = "在空中翻转和表演特技来提高分数。\n 连续表演不同的技巧来增加分数,如果你一直重复动作或者着陆失败,连胜就结束了。\n你可以通过训练你的角色和升级你的滑板来提高你的分数。";
        UIHelpPoints.transform.Find("BgImage/ButtonBack/Text").GetComponent<TextMeshProUGUI>().text = "返回";
        UIHelpPoints.transform.Find("BgImage/ButtonVending/Text").GetComponent<TextMeshProUGUI>().text = "抽奖";
    }
    void OnChinesizationNotEnoughGems()
    {
        UINotEnoughGems.transform.Find("BgImage/HeaderText").GetComponent<TextMeshProUGUI>().text = "钻石不足";
        UINotEnoughGems.transform.Find("BgImage/InfoText").GetComponent<TextMeshProUGUI>().text = "您的钻石已不足，玩游戏获取更多的金币";
        UINotEnoughGems.transform.Find("BgImage/ButtonStore").transform.localScale = Vector3.zero;
        UINotEnoughGems.transform.Find("BgImage/ButtonStore/Text").GetComponent<TextMeshProUGUI>().text = "商店";
        // Centres the back button between its own position and the store button's, then drops it
        // 10 units. For example, back at (-120,-200,0) and store at (120,-200,0) gives (0,-200,0)
        // and then (0,-210,0).
        UINotEnoughGems.transform.Find("BgImage/ButtonBack").transform.localPosition = (UINotEnoughGems.transform.Find("BgImage/ButtonBack").transform.localPosition +
            UINotEnoughGems.transform.Find("BgImage/ButtonStore").transform.localPosition) * 0.5f - new Vector3(0, 10, 0);
        UINotEnoughGems.transform.Find("BgImage/ButtonBack/Text").GetComponent<TextMeshProUGUI>().text = "返回";
    }
    /// <summary>
    /// Only the pinata notification's info label is replaced.
    /// </summary>
    void OnChinesizationPinata()
    {
        UIPinataNotification.transform.Find("BgImage/InfoText").GetComponent<TextMeshProUGUI>().text = "获得一个皮纳塔!\n游戏结束的时候打开它";
    }
    /// <summary>
    /// Sets the header and the info label under BgImage/Image, then collapses the double-up text,
    /// the double-up button and the video image by scaling them to zero.
    /// </summary>
    void OnChinesizationUIPinata()
    {
        this.UIPinata.transform.Find("BgImage/HeaderText").GetComponent<TextMeshProUGUI>().text = "拿到皮纳塔";
        this.UIPinata.transform.Find("BgImage/Image/InfoText").GetComponent<TextMeshProUGUI>().text = "你已经获取了24个金币";
        this.UIPinata.transform.Find("BgImage/DoubleUpInfoText").transform.localScale = Vector3.zero;
        this.UIPinata.transform.Find("BgImage/ButtonDoubleUp").transform.localScale = Vector3.zero;
        this.UIPinata.transform.Find("BgImage/VideoImage").transform.localScale = Vector3.zero;
    }
    #endregion
}
