/*
 * Tests drive the game through the helpers here: Swipe and Tap send raw touches, ReopenMenu leaves
 * and re-enters the main menu so that checks made on opening run again, Item reads a carousel
 * slot, and Logged captures console output. Conditions are set by writing fields of game.Gs
 * directly before a screen is opened or refreshed, and Restart reloads the game to show what was
 * saved. Results are read from GameState.currentGameState, Shown, component fields reached through
 * Ui, or the text Do returns. ConsoleSceneTests also uses Swipe and Logged.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The hub and collection screens, played through the example's commands: main menu, characters,
/// tricks, map, settings/other, the consent, rate-us and not-enough dialogs, the debug menu, and
/// the Android Back key on each.
/// </summary>
public class MenuScreenTests
{
    /// <summary>
    /// Deck + "Map" gives "press UIDeck/Deck/ButtonMap".
    /// </summary>
    const string Deck = "press UIDeck/Deck/Button";

    /// <summary>Drags a carousel one finger-stroke from x0 to x1 at height y, stopping before lifting (no fling).</summary>
    internal static void Swipe(TestGame game, int x0, int x1, int y)
    {
        game.Do($"touch down {x0} {y}");
        game.Do($"touch move {x1} {y}");
        game.Do($"touch move {x1} {y}");
        game.Do($"touch up {x1} {y}");
        // The one-second wait gives the carousel time to move before the caller taps or reads it.
        game.Do("wait 1");
    }

    static void Tap(TestGame game, int x, int y)
    {
        game.Do($"touch down {x} {y}");
        // Down and up at one point with no wait between, so no movement is sent.
        game.Do($"touch up {x} {y}");
    }

    /// <summary>Leaves the main menu for the map and comes back, so the menu opens again.</summary>
    static string ReopenMenu(TestGame game)
    {
        game.Do(Deck + "Map");
        return game.Do(Deck + "Home");
    }

    /// <summary>
    /// Gets the ShopButton on the holder's child at index, whose check-mark images the tests read.
    /// </summary>
    static ShopButton Item(Transform holder, int index) => holder.GetChild(index).GetComponent<ShopButton>();

    // ---- Main menu ----

    [Fact]
    public void PinataCountdownShowsMinutesHoursOrReady()
    {
        using var game = new TestGame();
        Assert.DoesNotContain("准备!", game.Do("show"));
        game.Gs.pinataCount = 1;
        // With one pinata held, the menu must be reopened for the countdown to appear.
        ReopenMenu(game);
        game.Gs.pinataTime = DateTime.UtcNow.AddMinutes(5).AddSeconds(30);
        // A time 5 min 30 s ahead prints 5分 30秒, or 29秒 if a second ticks before the update.
        Assert.Matches("\\[UIMainMenu\\].*5分 (29|30)秒", game.Do("wait 0.1"));
        game.Gs.pinataTime = DateTime.UtcNow.AddHours(2).AddMinutes(5).AddSeconds(30);
        // At 2 h 5 min 30 s, hours and minutes are shown, with the minutes padded to two digits.
        Assert.Contains("2时 05分", game.Do("wait 0.1"));
        game.Gs.pinataTime = DateTime.UtcNow.AddSeconds(-1);
        Assert.Contains("准备!", game.Do("wait 0.1"));
    }

    /// <summary>Runs a command and returns what the game logged meanwhile (the newsfeed board prints its messages).</summary>
    internal static string Logged(TestGame game, Func<TestGame, string> command)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // The finally restores the real console even when the command throws; the command's own
        // return value is dropped.
        try { command(game); } finally { Console.SetOut(console); }
        return log.ToString();
    }

    [Fact]
    public void NewsfeedBadgeCountsUnreadAndUrgentIsShownOnceAtMenuOpen()
    {
        using var game = new TestGame();
        // The urgent news was logged when the game started, so neither reopening the menu nor
        // restarting logs it again.
        Assert.DoesNotContain("Newsfeed:", Logged(game, ReopenMenu));
        Assert.DoesNotContain("Newsfeed:", Logged(game, g => { g.Restart(); return ""; }));
        Assert.Equal("2", game.Ui<UIMainMenu>("UIMainMenu").newsCountText.text);
    }

    [Fact]
    public void DebugButtonOnlyInDevelopmentBuild()
    {
        using (var release = new TestGame(developmentBuild: false))
        {
            // In a release build, the debug button is inactive and a press on it is refused.
            Assert.False(release.Ui<UIMainMenu>("UIMainMenu").buttonDebug.activeSelf);
            Assert.Equal("No button shown at UIMainMenu/buttonDebug", release.Do("press UIMainMenu/buttonDebug"));
        }
        using var dev = new TestGame(developmentBuild: true);
        Assert.True(dev.Ui<UIMainMenu>("UIMainMenu").buttonDebug.activeSelf);
    }

    // ---- Characters ----

    [Fact]
    public void SelectUnlockedCharacterMovesTheCheckMark()
    {
        using var game = new TestGame();
        game.Gs.data.characters[1].unlocked = true;
        game.Do(Deck + "Character");
        Transform items = game.Ui<UICharacter>("UICharacter").itemsSlotsHolder;
        // Dragging from x 540 to 240 at height 1400 moves the carousel one slot, so the tap at 540
        // lands on character 1.
        Swipe(game, 540, 240, 1400);
        Tap(game, 540, 1400);
        Assert.Equal(1, game.Gs.data.selectedCharacterId);
        Assert.True(Item(items, 1).checkEnabledImage.enabled);
        // The selection moves from slot 0 to slot 1, and only the new slot shows the enabled
        // check.
        Assert.False(Item(items, 0).checkEnabledImage.enabled);
        Assert.True(Item(items, 0).checkDisabledImage.enabled);
    }

    [Fact]
    public void TappingLockedCharacterChangesNothingAndOffersBuy()
    {
        using var game = new TestGame();
        game.Do(Deck + "Character");
        UICharacter screen = game.Ui<UICharacter>("UICharacter");
        Swipe(game, 540, 240, 1400);
        Tap(game, 540, 1400);
        // Character 1 is still locked, so the tap keeps the selection at 0 and offers Buy in place
        // of the technique button.
        Assert.Equal(0, game.Gs.data.selectedCharacterId);
        Assert.True(Item(screen.itemsSlotsHolder, 0).checkEnabledImage.enabled);
        Assert.True(screen.buyButton.activeSelf);
        Assert.False(screen.buttonStartTechnique.activeSelf);
    }

    [Fact]
    public void TrainingSpendsCoinsCountsDownIsSavedAndFinishesOnTime()
    {
        using var game = new TestGame();
        game.Gs.coinsCount = 120;
        game.Do(Deck + "Character");
        string shown = game.Do("press UICharacter.StartTraining 0");
        // Training costs 50 here: 120 coins become 70, and the countdown starts at 0分 20秒, or 19秒
        // once a second has passed.
        Assert.Equal(70, game.Gs.coinsCount);
        Assert.Matches("升级! 0分 (19|20)秒", shown);
        Assert.Contains("[UICurrency] 0 | 70", shown);

        // After Restart, the spend and the running training are both still there, so both were
        // saved when training started.
        game.Restart();
        Data.Character ace = game.Gs.data.characters[0];
        Assert.Equal(70, game.Gs.coinsCount);
        Assert.True(ace.trainingOn);
        Assert.Equal(0, ace.technique);

        // Moving the end time one second into the past makes the next update finish training:
        // technique 0 becomes 1 and the notification opens.
        ace.trainingTime = DateTime.UtcNow.AddSeconds(-1);
        shown = game.Do("wait 0.1");
        Assert.False(ace.trainingOn);
        Assert.Equal(1, ace.technique);
        Assert.True(game.Shown("UITrainingNotification"));
        Assert.Contains("[UITrainingNotification] 风格提升 埃斯 已完成!", shown);
        // The raised technique is read back after another Restart.
        game.Restart();
        Assert.Equal(1, game.Gs.data.characters[0].technique);
    }

    [Fact]
    public void TrainingWithTooFewCoinsShowsDialogSpendsNothingAndBackClosesIt()
    {
        using var game = new TestGame();
        // 49 coins is one short of the 50 the training costs.
        game.Gs.coinsCount = 49;
        game.Do(Deck + "Character");
        string shown = game.Do("press UICharacter.StartTraining 0");
        Assert.Contains("[UINotEnoughCoins] 金币不足", shown);
        // Nothing is spent and training stays off; escape then closes the dialog.
        Assert.Equal(49, game.Gs.coinsCount);
        Assert.False(game.Gs.data.characters[0].trainingOn);
        game.Do("key escape");
        Assert.False(game.Shown("UINotEnoughCoins"));
    }

    [Fact]
    public void FinishingTrainingWithTooFewGemsShowsGemsDialogThatBackCloses()
    {
        using var game = new TestGame();
        // At technique 3 with 2 gems, finishing early needs more gems than are held.
        game.Gs.data.characters[0].technique = 3;
        game.Gs.coinsCount = 500;
        game.Gs.goldCount = 2;
        game.Do(Deck + "Character");
        game.Do("press UICharacter.StartTraining 0");
        // FinishTraining is called on the screen directly, not through a press; the dialog shows
        // on the next update.
        game.Ui<UICharacter>("UICharacter").FinishTraining();
        string shown = game.Do("wait 0.1");
        Assert.Contains("[UINotEnoughGems] 钻石不足", shown);
        // Gems, technique and the running training are all left as they were.
        Assert.Equal(2, game.Gs.goldCount);
        Assert.Equal(3, game.Gs.data.characters[0].technique);
        Assert.True(game.Gs.data.characters[0].trainingOn);
        game.Do("key escape");
        Assert.False(game.Shown("UINotEnoughGems"));
    }

    [Fact]
    public void RenameShowsTheNewName()
    {
        using var game = new TestGame();
        game.Do(Deck + "Character");
        UICharacter screen = game.Ui<UICharacter>("UICharacter");
        // The field is pre-filled so the test can see that opening the rename dialog clears it.
        screen.nameInputField.text = "old";
        game.Do("press UICharacter.ButtonSetName");
        Assert.True(screen.UISetName.activeSelf);
        Assert.Equal(string.Empty, screen.nameInputField.text);
        // The type command puts text into the input field at that path.
        game.Do("type UICharacter/UISetName/BgImage/NameInputField 托尼");
        string shown = game.Do("press UICharacter.ButtonSaveName");
        Assert.Equal("托尼", game.Gs.data.characters[0].name);
        // The new name is saved on character 0 and printed on the screen, and the dialog closes.
        Assert.Contains("| 托尼 |", shown);
        Assert.False(screen.UISetName.activeSelf);
    }

    // ---- Tricks ----

    [Fact]
    public void TrickTurnsOnAndOffAndIsSavedWithSaveBase()
    {
        using var game = new TestGame();
        game.Gs.data.tricks[1].unlocked = true;
        game.Do(Deck + "Tricks");
        UITrick screen = game.Ui<UITrick>("UITrick");
        // The tricks carousel sits at height 1000; this drag brings trick 1 into view.
        Swipe(game, 540, 240, 1000);
        Assert.True(screen.toggleButton.activeSelf);

        // Three presses give on, off, on. Each press flips activated, the toggle image and the
        // slot's check mark together.
        game.Do("press UITrick.ActivateTrickToggle");
        Assert.True(game.Gs.data.tricks[1].activated);
        Assert.True(screen.activateTrickToggle.transform.Find("ImageOn").gameObject.activeSelf);
        Assert.True(Item(screen.itemsSlotsHolder, 1).checkEnabledImage.enabled);
        game.Do("press UITrick.ActivateTrickToggle");
        Assert.False(game.Gs.data.tricks[1].activated);
        Assert.True(Item(screen.itemsSlotsHolder, 1).checkDisabledImage.enabled);

        game.Do("press UITrick.ActivateTrickToggle");
        // SaveBase writes the final on state, so Restart reads it back along with the unlock.
        game.Gs.SaveBase();
        game.Restart();
        Assert.True(game.Gs.data.tricks[1].activated);
        Assert.True(game.Gs.data.tricks[1].unlocked);
    }

    [Fact]
    public void FirstAndLockedTricksOfferNoToggle()
    {
        using var game = new TestGame();
        game.Do(Deck + "Tricks");
        UITrick screen = game.Ui<UITrick>("UITrick");
        // Trick 0 shows neither the toggle nor the vending button; locked trick 1 shows only the
        // vending button.
        Assert.False(screen.toggleButton.activeSelf);
        Assert.False(screen.vendingButton.activeSelf);
        Swipe(game, 540, 240, 1000);
        Assert.False(screen.toggleButton.activeSelf);
        Assert.True(screen.vendingButton.activeSelf);
    }

    [Fact]
    public void HelpDialogOpensFromTricksAndBackClosesItBeforeLeaving()
    {
        using var game = new TestGame();
        game.Do(Deck + "Tricks");
        Assert.Contains("[UIHelpPoints] 如何获得高分?", game.Do("press UITrick.ButtonHelpPoints"));
        // The first escape closes just the help dialog and keeps the tricks state; the second goes
        // back to the main menu.
        game.Do("key escape");
        Assert.False(game.Shown("UIHelpPoints"));
        Assert.Equal(gameState.Trick, GameState.currentGameState);
        game.Do("key escape");
        Assert.True(game.Shown("UIMainMenu"));
    }

    // ---- Map ----

    [Fact]
    public void SelectUnlockedLocationGoesBackToMainMenu()
    {
        using var game = new TestGame();
        game.Gs.data.locations[1].unlocked = true;
        game.Do(Deck + "Map");
        // With locations[1] unlocked, selecting location03 sets selectedLocationId to 2 and
        // returns to the menu.
        game.Do("press UIMap.ButtonSelect flipskater.iap.location03");
        Assert.Equal(2, game.Gs.data.selectedLocationId);
        Assert.Equal(gameState.MainMenu, GameState.currentGameState);
        Assert.True(game.Shown("UIMainMenu"));
        // The environment's first child is the holder spawned for the chosen location.
        Assert.Equal("RioDeJaneiroHolder(Clone)", game.Gs.environment.transform.GetChild(0).name);
    }

    [Fact]
    public void LockedOrDraggedLocationSelectChangesNothing()
    {
        using var game = new TestGame();
        game.Gs.data.locations[1].unlocked = true;
        game.Do(Deck + "Map");
        // A locked location cannot be selected, and the map stays open.
        game.Do("press UIMap.ButtonSelect flipskater.iap.location04");
        Assert.Equal(0, game.Gs.data.selectedLocationId);
        Assert.True(game.Shown("UIMap"));
        // After a 200-pixel drag, even the unlocked location's select is ignored.
        Swipe(game, 540, 340, 1400);
        game.Do("press UIMap.ButtonSelect flipskater.iap.location03");
        Assert.Equal(0, game.Gs.data.selectedLocationId);
        Assert.True(game.Shown("UIMap"));
    }

    // ---- GDPR ----

    [Fact]
    public void ConsentAnswerIsKeptPostedAndShownInSettings()
    {
        // NewTrackerLog returns the file that the tracker writes its events to during this test.
        string log = TestGame.NewTrackerLog();
        using var game = new TestGame();
        // Before any answer, settings shows consent as unset, and the dialog stays closed until
        // ButtonGDPR is pressed.
        Assert.Contains("广告许可: 未选择", game.Do("press UIMainMenu/ButtonSettings"));
        Assert.False(game.Shown("UIGDPR"));
        game.Do("press UISettings.ButtonGDPR");
        Assert.True(game.Shown("UIGDPR"));

        Assert.Contains("广告许可: 已同意", game.Do("press UIGDPR.ButtonGDPRAgree"));
        // Agreeing stores 1 and declining stores 0; the settings text follows each answer.
        Assert.Equal(1, game.Gs.userConsent);
        Assert.False(game.Shown("UIGDPR"));
        game.Do("press UISettings.ButtonGDPR");
        Assert.Contains("广告许可: 已拒绝", game.Do("press UIGDPR.ButtonGDPRDecline"));
        Assert.Equal(0, game.Gs.userConsent);
        // Each answer posts one consent event, in order, both with the settings context.
        Assert.Equal(new[]
        {
            "PrivacyPolicyConsent Step=click ClickResult=gave_ad_permission Context=settings",
            "PrivacyPolicyConsent Step=click ClickResult=denied_ad_permission Context=settings",
        }, File.ReadAllLines(log));
        // Afterwards the log variable is reset and the file deleted.
        TestGame.SetNativeEnvironment("GOLIATH_LOG", "", 1);
        File.Delete(log);
    }

    [Fact]
    public void BackInSettingsClosesTheConsentDialogFirst()
    {
        using var game = new TestGame();
        game.Do("press UIMainMenu/ButtonSettings");
        game.Do("press UISettings.ButtonGDPR");
        // Back closes the consent dialog and leaves the settings screen open.
        game.Do("back");
        Assert.False(game.Shown("UIGDPR"));
        Assert.True(game.Shown("UISettings"));
    }

    // ---- Rate us ----

    /// <summary>A player who has won a prize and played 10 games: the main menu asks for a rating.</summary>
    static string ReopenMenuAsKeenPlayer(TestGame game)
    {
        game.Gs.prizesWonCount = 1;
        game.Gs.gamesPlayed = 10;
        // One second in the past, so the waiting period is over.
        game.Gs.ratingDate = DateTime.UtcNow.AddSeconds(-1);
        return ReopenMenu(game);
    }

    [Fact]
    public void RateUsShownOnlyWhenItsConditionsHold()
    {
        using var game = new TestGame();
        Assert.False(game.Shown("UIRateUs"));
        // Nine games is one short of the ten needed, even with a prize won.
        game.Gs.gamesPlayed = 9;
        game.Gs.prizesWonCount = 1;
        ReopenMenu(game);
        Assert.False(game.Shown("UIRateUs"));
        game.Gs.gamesPlayed = 10;
        // A rating date one day ahead holds the dialog back.
        game.Gs.ratingDate = DateTime.UtcNow.AddDays(1);
        ReopenMenu(game);
        Assert.False(game.Shown("UIRateUs"));
        game.Gs.ratingDate = DateTime.UtcNow.AddSeconds(-1);
        // A player marked as rated is not asked.
        game.Gs.rated = true;
        ReopenMenu(game);
        Assert.False(game.Shown("UIRateUs"));

        game.Gs.rated = false;
        ReopenMenu(game);
        // With every condition met, reopening shows the dialog and records it as shown for this
        // session.
        Assert.True(game.Shown("UIRateUs"));
        Assert.True(game.Gs.ratingShown);
        // Shown once a session: even with the dismissal undone, it does not come back.
        game.Do("press UIRateUs.ButtonClose");
        game.Gs.ratingDismissedCount = 0;
        game.Gs.ratingDate = DateTime.UtcNow.AddSeconds(-1);
        ReopenMenu(game);
        Assert.False(game.Shown("UIRateUs"));
    }

    [Fact]
    public void RateNowMarksRatedAndOpensTheStorePage()
    {
        using var game = new TestGame();
        ReopenMenuAsKeenPlayer(game);
        game.Do("press UIRateUs.ButtonYes");
        // Yes switches the dialog to its rate-now page.
        Assert.True(game.Ui<UIRateUs>("UIRateUs").rateNowScreen.activeSelf);
        game.Do("press UIRateUs.ButtonRateNow");
        Assert.True(game.Gs.rated);
        // Rate now opens the store page for the package, and it is the only URL recorded in this
        // test.
        Assert.Equal(new[] { "market://details?id=com.example.topskater" }, Application.openedUrls);
        Assert.False(game.Shown("UIRateUs"));
    }

    [Fact]
    public void ClosingRateUsCountsASavedDismissal()
    {
        using var game = new TestGame();
        ReopenMenuAsKeenPlayer(game);
        game.Do("press UIRateUs.ButtonClose");
        Assert.False(game.Shown("UIRateUs"));
        Assert.Equal(1, game.Gs.ratingDismissedCount);
        // Closing counts one dismissal and pushes the next ask more than two days ahead; the count
        // survives Restart.
        Assert.True(game.Gs.ratingDate > DateTime.UtcNow.AddDays(2));
        game.Restart();
        Assert.Equal(1, game.Gs.ratingDismissedCount);
    }

    // ---- Settings → Other ----

    [Fact]
    public void OtherPageOpensCompanyPagesAndTeamPage()
    {
        using var game = new TestGame();
        game.Do("press UIMainMenu/ButtonSettings");
        game.Do("press UISettings.ButtonOther");
        Assert.Equal(gameState.Other, GameState.currentGameState);
        game.Do("press UIOther.ButtonSupport");
        game.Do("press UIOther.ButtonPolicy");
        game.Do("press UIOther.ButtonTerms");
        game.Do("press UIOther.ButtonBug");
        game.Do("press UIOther.ButtonFeedback");
        // Five buttons are pressed, but only support, privacy and terms record an opened URL, in
        // that order.
        Assert.Equal(new[] { "https://www.example.com/support", "https://www.example.com/privacy", "https://www.example.com/terms" }, Application.openedUrls);

        UIOther other = game.Ui<UIOther>("UIOther");
        game.Do("press UIOther.ButtonTeam");
        // Team swaps the page inside the same screen.
        Assert.True(other.UITeam.activeSelf);
        Assert.False(other.UIMain.activeSelf);
        // The first Back returns from the team page to the main page; the second leaves for
        // settings.
        game.Do("press UIOther.ButtonBack");
        Assert.True(other.UIMain.activeSelf);
        game.Do("press UIOther.ButtonBack");
        Assert.True(game.Shown("UISettings"));
    }

    // ---- Debug menu ----

    [Fact]
    public void DebugMenuTunesValuesPresetsAndResetsAreSavedAndCloseReturns()
    {
        using var game = new TestGame(developmentBuild: true);
        game.Do("press UIMainMenu/buttonDebug");
        Assert.True(game.Shown("UIDebug"));
        // The speed slider's value is printed to two decimals.
        Assert.Contains("1.50", game.Do("press UIDebug.OnGameSpeedValueChange gameSpeedSlider=1.5"));
        Assert.Equal(1.5f, game.Gs.gameSpeed);
        game.Do("press UIDebug.OnKeepSpeedToggleChanged keepSpeedToggle=true");
        Assert.True(game.Gs.keepSpeed);
        game.Do("press UIDebug.TrickButtonPos 2");
        Assert.Equal(2, game.Gs.trickButtonPos);

        // Preset 1 sets speed 1.2, turns keep-speed off and sets camera mode 1. These are saved,
        // since Restart reads them back.
        game.Do("press UIDebug.ButtonPreset1");
        Assert.Equal(1.2f, game.Gs.gameSpeed);
        Assert.False(game.Gs.keepSpeed);
        game.Restart();
        Assert.Equal(1.2f, game.Gs.gameSpeed);
        Assert.Equal(1, game.Gs.cameraMode);

        game.Do("press UIMainMenu/buttonDebug");
        // Reset puts the slider back to 1. After Close and Restart, speed is 1 and camera mode is
        // 5, so the reset was saved too.
        game.Do("press UIDebug.ButtonReset");
        Assert.Equal(1f, game.Ui<UIDebug>("UIDebug").gameSpeedSlider.value);
        game.Do("press UIDebug.Close");
        Assert.True(game.Shown("UIMainMenu"));
        Assert.False(game.Shown("UIDebug"));
        game.Restart();
        Assert.Equal(1f, game.Gs.gameSpeed);
        Assert.Equal(5, game.Gs.cameraMode);
    }

    // ---- Android Back ----

    [Fact]
    public void BackQuitsFromMainMenuAndReturnsToItFromTheMenuScreens()
    {
        using var game = new TestGame();
        // Each of the five screens opens over the menu, and escape brings the menu back without
        // quitting.
        foreach (string open in new[] { Deck + "Character", Deck + "Map", Deck + "Boards", "press UIMainMenu/ButtonSettings", "press UIMainMenu/ButtonStore" })
        {
            game.Do(open);
            Assert.False(game.Shown("UIMainMenu"));
            game.Do("key escape");
            Assert.True(game.Shown("UIMainMenu"));
            Assert.False(game.Player.quit);
        }
        // Escape on the main menu itself quits.
        game.Do("key escape");
        Assert.True(game.Player.quit);
    }

    [Fact]
    public void StoreOpenedFromSettingsGoesBackToSettings()
    {
        using var game = new TestGame();
        game.Do("press UIMainMenu/ButtonSettings");
        game.Do("press UISettings/ButtonStore");
        // When the store was opened from settings, both its back button and escape return there.
        game.Do("press UIStore.ButtonBack");
        Assert.True(game.Shown("UISettings"));
        game.Do("press UISettings/ButtonStore");
        game.Do("key escape");
        Assert.Equal(gameState.Settings, GameState.currentGameState);
    }

    [Fact]
    public void BackOnOtherLeavesTeamPageThenReturnsToSettings()
    {
        using var game = new TestGame();
        game.Do("press UIMainMenu/ButtonSettings");
        game.Do("press UISettings.ButtonOther");
        game.Do("press UIOther.ButtonTeam");
        // Escape first leaves the team page within Other; a second escape returns to settings.
        game.Do("key escape");
        Assert.True(game.Ui<UIOther>("UIOther").UIMain.activeSelf);
        Assert.Equal(gameState.Other, GameState.currentGameState);
        game.Do("key escape");
        Assert.Equal(gameState.Settings, GameState.currentGameState);
        Assert.True(game.Shown("UISettings"));
    }

    [Fact]
    public void RateTestAsksOnlyWhenRateSettingsHoldAndMoreGamesOpensItsPage()
    {
        using var game = new TestGame();
        UIMainMenu menu = game.Ui<UIMainMenu>("UIMainMenu");
        // Called on the menu directly; nothing is shown while the rating conditions do not hold.
        menu.ButtonRateTest();
        Assert.False(game.Shown("UIRateUs"));

        (game.Gs.gamesPlayed, game.Gs.prizesWonCount) = (10, 1);
        // After 10 games, a prize and a 60-second wait, the test button opens the dialog and marks
        // it shown.
        game.Do("wait 60");
        menu.ButtonRateTest();
        Assert.True(game.Shown("UIRateUs"));
        Assert.True(game.Gs.ratingShown);

        menu.ButtonMoreGamesTest();
        // The last recorded URL is the one opened by more games.
        Assert.Equal("https://www.example.com/games", UnityEngine.Application.openedUrls[^1]);
    }

    [Fact]
    public void MapOpenedFromBoardsKeepsTheBoardsScreenBackTarget()
    {
        using var game = new TestGame();
        game.Do("press UIDeck/Deck/ButtonMap");
        game.Do("press UIDeck/Deck/ButtonCharacter");
        game.Do("press UIDeck/Deck/ButtonHome");
        game.Do("press UIMainMenu/ButtonVendingMachine");
        // The boards screen is entered by ChangeState from the vending state, so its back target
        // is Vending.
        game.Gs.gameUI.ChangeState(gameState.Board);
        game.Do("wait 0");
        Assert.Equal(gameState.Vending, game.Ui<UIBoard>("UIBoard").previousGameState);
        game.Do("press UIDeck/Deck/ButtonMap");
        // Opening the map from boards hands on the boards screen's own back target rather than
        // Board itself.
        Assert.Equal(gameState.Vending, game.Ui<UIMap>("UIMap").previousGameState);
    }

    [Fact]
    public void BoardsOpenedFromTheMapGoBackToTheMap()
    {
        using var game = new TestGame();
        game.Do(Deck + "Tricks");
        game.Do(Deck + "Map");
        game.Do(Deck + "Boards");
        game.Do("press UIBoard.ButtonBack");
        Assert.True(game.Shown("UIMap"));
    }
}
