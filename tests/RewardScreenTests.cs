/*
 * Each test drives a TestGame through the paying screens with game.Do commands, which return the
 * text currently on screen. It then checks coins, gems, counters, timers, scheduled notifications
 * and GameState.currentGameState. Shared helpers cover the common paths: OpenVending enters the
 * machine from the main menu, Spin waits out the reel, Crash puts a run straight into Save Me, and
 * EndRun declines Save Me and lets Game Over settle. Times are compared against DateTime.UtcNow
 * with small margins, because the check runs a little after the value was set.
 */
using System;
using System.Linq;
using System.Reflection;
using LocalNotifications;
using Xunit;

/// <summary>
/// The screens that pay the player: the vending machine and its prize dialog, the pinata, the video
/// ads, Game Over's offers and Save Me with gems.
/// </summary>
public class RewardScreenTests
{
    /// <summary>
    /// The bool after ButtonSpin chooses the paid spin (false) or the free daily spin (true).
    /// </summary>
    const string PaidSpin = "press UIVending.ButtonSpin false";
    const string FreeSpin = "press UIVending.ButtonSpin true";

    static UIVending OpenVending(TestGame game)
    {
        game.Do("press UIMainMenu/ButtonVendingMachine");
        return game.Ui<UIVending>("UIVending");
    }

    /// <summary>Presses a spin and lets the reel run (about 3.5 s); returns what the screens show.</summary>
    static string Spin(TestGame game, string press)
    {
        game.Do(press);
        // 3.6 s is past the reel's end: the free-spin test still sees the spinning text at 3.2 s
        // and the prize dialog by 3.6 s.
        return game.Do("wait 3.6");
    }

    /// <summary>
    /// Plays a run from the main menu or Game Over and crashes it as the board does (Board.Crash asks
    /// for Save Me); saveMeCount is the number of earlier continues in this run.
    /// </summary>
    static string Crash(TestGame game, int saveMeCount = 0)
    {
        // Setting tutorialComplete first makes Play start a normal run rather than the first-run
        // tutorial.
        game.Gs.tutorialComplete = true;
        // The Play button sits on Game Over when a run has just ended, so the press path follows
        // the current state. This lets a test chain several runs.
        game.Do(GameState.currentGameState == gameState.GameOver ? "press UIGameOver/ButtonPlay" : "press UIMainMenu/ButtonPlay");
        Assert.Equal(gameState.Game, GameState.currentGameState);
        // Rather than playing until the board falls, the helper sets the earlier-continue count
        // and the crashed flag, then switches to SaveMe itself; "wait 0" returns the screen that
        // results.
        game.Gs.board.saveMeCount = saveMeCount;
        game.Gs.board.crashed = true;
        game.Gs.gameUI.ChangeState(gameState.SaveMe);
        return game.Do("wait 0");
    }

    /// <summary>A run that ends with the player declining Save Me; then Game Over's buttons ease in.</summary>
    static string EndRun(TestGame game)
    {
        Crash(game);
        game.Do("press UISaveMe.ButtonClose");
        // Tests that press Game Over buttons straight after EndRun rely on this one-second wait.
        return game.Do("wait 1");
    }

    /// <summary>
    /// Positive for a time in the future; a time set 24 hours ahead reads just under 1440.
    /// </summary>
    static double MinutesUntil(DateTime time) => (time - DateTime.UtcNow).TotalMinutes;

    static void AssertNotification(int id, int minutes)
    {
        ScheduledNotification notification = NotificationCenter.scheduled.Single(n => n.id == id);
        // Allows up to half a minute to have passed since scheduling, plus a little slack above.
        // For 1440 minutes, anything from 1439.5 to 1440.1 passes.
        Assert.InRange(MinutesUntil(notification.fireTime), minutes - 0.5, minutes + 0.1);
    }

    // Vending machine

    [Fact]
    public void FreeDailySpinPaysCoinsOnceADayAndRemindsAfterThePrize()
    {
        using var game = new TestGame();
        UIVending vending = OpenVending(game);
        Assert.True(vending.buttonFreeSpin.activeSelf);
        Assert.False(vending.buttonSpin.activeSelf);
        Assert.Contains("使用每日奖励获取更多金币!", game.Player.Show());

        game.Do(FreeSpin);
        // At 3.2 s the spinning text is still shown and the prize dialog is hidden; the next 0.4 s
        // brings the prize.
        Assert.Contains("旋转中..", game.Do("wait 3.2"));
        Assert.False(vending.UIPrize.activeSelf);
        string shown = game.Do("wait 0.4");

        Assert.True(vending.UIPrize.activeSelf);
        Assert.InRange(game.Gs.coinsCount, 25, 75);
        Assert.Contains("你获得了 金币!", shown);
        Assert.Contains("[UICurrency] 0 | " + game.Gs.coinsCount, shown);
        Assert.Equal(game.Gs.coinsCount.ToString(), vending.UIPrize.GetComponent<UIPrizeDialogue>().coinsText.text);
        // The free spin pays coins only and counts neither as a spin nor as a prize won.
        Assert.Equal(0, game.Gs.spinCount);
        Assert.Equal(0, game.Gs.prizesWonCount);
        // The next free spin is set a day ahead: 24 × 60 = 1440 minutes.
        Assert.InRange(MinutesUntil(game.Gs.freeSpinTime), 1439, 1440);
        Assert.False(vending.buttonFreeSpin.activeSelf);
        Assert.True(vending.buttonSpin.activeSelf);
        Assert.Contains("距离下一次每日奖励 <color=#FFCB00>23时 59分", shown);
        // No reminder exists yet. Notification 0 is scheduled only once ButtonManage dismisses the
        // prize dialog.
        Assert.Empty(NotificationCenter.scheduled);

        game.Do("press UIPrizeDialogue.ButtonManage");
        AssertNotification(0, 1440);
    }

    [Fact]
    public void FirstPaidSpinsFollowThePrizeOrderAndStayWon()
    {
        using var game = new TestGame();
        // 300 coins pay for exactly three 100-coin spins.
        game.Gs.coinsCount = 300;
        // With the free spin an hour away, the paid spin button is the one offered.
        game.Gs.freeSpinTime = DateTime.UtcNow.AddHours(1);
        // prizesOrder is a permutation of the digits 1, 2 and 3, and sets which prize each of the
        // first three paid spins awards. For example, "312" gives the location, then the trick,
        // then the character.
        string order = game.Gs.prizesOrder.ToString();
        Assert.Equal("123", string.Concat(order.OrderBy(c => c)));
        OpenVending(game);
        Data data = game.Gs.data;
        Assert.False(data.GetTrick("flipskater.iap.trick03").unlocked || data.GetCharacter("flipskater.iap.character02").unlocked
            || data.GetLocation("flipskater.iap.location02").unlocked);

        for (int i = 0; i < 3; i++)
        {
            string shown = Spin(game, PaidSpin);
            var (name, type) = order[i] switch
            {
                '1' => (data.GetTrick("flipskater.iap.trick03").name, "技巧"),
                '2' => (data.GetCharacter("flipskater.iap.character02").name, "人物"),
                _ => (data.GetLocation("flipskater.iap.location02").name, "景点"),
            };
            Assert.Contains("你获得了 新的 " + type + "!", shown);
            Assert.Contains("| " + name + " |", shown);
            // Each spin costs 100, so the 300 coins fall to 200, 100 and 0 for i = 0, 1 and 2.
            Assert.Equal(200 - 100 * i, game.Gs.coinsCount);
            Assert.Equal(i + 1, game.Gs.prizesWonCount);
            Assert.Equal(i + 1, game.Gs.spinCount);
            game.Do("press UIPrizeDialogue.ButtonManage");
        }
        Assert.Empty(NotificationCenter.scheduled);
        Assert.Equal(gameState.Vending, GameState.currentGameState);

        game.Restart();
        data = game.Gs.data;
        // A trick won from the machine is saved both unlocked and activated.
        Assert.True(data.GetTrick("flipskater.iap.trick03").unlocked && data.GetTrick("flipskater.iap.trick03").activated);
        Assert.True(data.GetCharacter("flipskater.iap.character02").unlocked);
        Assert.True(data.GetLocation("flipskater.iap.location02").unlocked);
        Assert.Equal(0, game.Gs.coinsCount);
        Assert.Equal(3, game.Gs.prizesWonCount);
    }

    [Fact]
    public void ShortOfCoinsTheSpinAsksForAGemAndLaterSpendsNothing()
    {
        using var game = new TestGame();
        // 60 coins is below the 100 a spin costs, so the paid spin asks to pay with a gem instead.
        game.Gs.coinsCount = 60;
        game.Gs.goldCount = 2;
        game.Gs.freeSpinTime = DateTime.UtcNow.AddHours(1);
        UIVending vending = OpenVending(game);

        string shown = game.Do(PaidSpin);
        Assert.True(vending.UISpinWithCash.activeSelf);
        Assert.Contains("使用钻石抽奖？", shown);
        // Escape closes the gem dialog with coins, gems and spins untouched.
        game.Do("key escape");
        Assert.False(vending.UISpinWithCash.activeSelf);
        Assert.Equal(gameState.Vending, GameState.currentGameState);
        Assert.Equal((60, 2, 0), (game.Gs.coinsCount, game.Gs.goldCount, game.Gs.spinCount));

        game.Do(PaidSpin);
        // Paying with a gem costs one of the two gems and leaves the 60 coins alone.
        shown = Spin(game, "press UIVending.SpinGold");
        Assert.True(vending.UIPrize.activeSelf);
        Assert.Contains("你获得了 新的 ", shown);
        Assert.Equal((60, 1, 1), (game.Gs.coinsCount, game.Gs.goldCount, game.Gs.prizesWonCount));
    }

    [Fact]
    public void ShortOfCoinsAndGemsTheSpinShowsBothDialogsAndSpendsNothing()
    {
        using var game = new TestGame();
        // 99 coins is one short of a spin, and there are no gems to fall back on.
        game.Gs.coinsCount = 99;
        game.Gs.freeSpinTime = DateTime.UtcNow.AddHours(1);
        UIVending vending = OpenVending(game);

        game.Do(PaidSpin);
        string shown = game.Do("wait 4");
        Assert.True(game.Shown("UINotEnoughCoins"));
        Assert.True(game.Shown("UINotEnoughGems"));
        Assert.Contains("金币不足", shown);
        Assert.Contains("钻石不足", shown);
        // While both dialogs are up, Back is not shown, so Do returns the harness message instead
        // of pressing.
        Assert.Equal("No button shown at UIVending/ButtonBack", game.Do("press UIVending/ButtonBack"));
        Assert.False(vending.UISpinWithCash.activeSelf);
        Assert.False(vending.UIPrize.activeSelf);
        Assert.Equal((99, 0, 0, 0), (game.Gs.coinsCount, game.Gs.goldCount, game.Gs.spinCount, game.Gs.prizesWonCount));
    }

    [Fact]
    public void BackLeavesTheMachineForTheScreenItCameFrom()
    {
        using var game = new TestGame();
        EndRun(game);
        // Entering the machine from Game Over makes Back return to Game Over rather than to the
        // main menu.
        game.Do("press UIGameOver/ButtonSpinNow");
        Assert.Equal(gameState.Vending, GameState.currentGameState);
        game.Do("press UIVending.ButtonBack");
        Assert.Equal(gameState.GameOver, GameState.currentGameState);
        Assert.False(game.Shown("UIVending"));
        // Lets Game Over's buttons ease in again before MainMenuButton is pressed.
        game.Do("wait 1");

        game.Do("press UIGameOver/MainMenuButton");
        UIVending vending = OpenVending(game);
        Spin(game, FreeSpin);
        // The first escape closes only the prize dialog; the second leaves the machine for the
        // main menu it was opened from.
        game.Do("key escape");
        Assert.False(vending.UIPrize.activeSelf);
        Assert.Equal(gameState.Vending, GameState.currentGameState);
        game.Do("key escape");
        Assert.Equal(gameState.MainMenu, GameState.currentGameState);
        Assert.True(game.Shown("UIMainMenu"));
    }

    // Pinata

    [Fact]
    public void PinataPaysTheAdValueAndSetsTheNextOne()
    {
        using var game = new TestGame();
        // Two rounds: after the first pinata the next is 3 minutes away, and after the second it
        // is 60 minutes away.
        foreach (var (count, minutes) in new[] { (1, 3), (2, 60) })
        {
            // The ad value is read before the run, because opening the pinata pays that value and
            // then picks a new one.
            int coins = game.Gs.coinsCount, value = game.Gs.currentAdValue;
            game.Gs.pickedUpPinata = true;
            game.Gs.pinataCount = count;
            Crash(game);
            // Declining Save Me with a pinata picked up leads to the Pinata state, with the payout
            // already shown.
            string shown = game.Do("press UISaveMe.ButtonClose");

            Assert.Equal(gameState.Pinata, GameState.currentGameState);
            Assert.True(game.Shown("UIPinata"));
            Assert.Equal(coins + value, game.Gs.coinsCount);
            Assert.Contains("+" + value, shown);
            Assert.Contains("你已经获取了" + value + " 个金币!", shown);
            Assert.False(game.Gs.pickedUpPinata);
            // The upper bound has no slack, because the pinata time cannot be later than the full
            // interval.
            Assert.InRange(MinutesUntil(game.Gs.pinataTime), minutes - 0.5, minutes);
            AssertNotification(1, minutes);
            // The newly picked value is a multiple of 5 between 25 and 50.
            Assert.True(game.Gs.currentAdValue % 5 == 0 && game.Gs.currentAdValue >= 25 && game.Gs.currentAdValue <= 50);

            game.Do("press UIPinata.ButtonClose");
            Assert.Equal(gameState.GameOver, GameState.currentGameState);
            Assert.False(game.Shown("UIPinata"));
            Assert.True(game.Shown("UIGameOver"));
            game.Do("wait 1");
        }
        int total = game.Gs.coinsCount;
        // The total from both pinatas is still there after the restart.
        game.Do("wait 1");
        game.Restart();
        Assert.Equal(total, game.Gs.coinsCount);
    }

    // Video ads

    [Fact]
    public void CoinsVideoPaysTheOfferedValueAndOffersAnother()
    {
        using var game = new TestGame();
        UIVideoAd ad = game.Ui<UIVideoAd>("UIVideoAd");
        OpenVending(game);
        TMPro.TextMeshProUGUI offer = game.Ui<UIVending>("UIVending").adValueText;
        // The first coin offer is 25.
        Assert.Equal("+ 25 金币", offer.text);

        game.Gs.ShowAd((int)adType.Coins);
        string shown = game.Do("wait 0");
        // The value offered next is picked as the ad pays, so it is read here, before WatchAnother
        // uses it.
        int next = game.Gs.currentAdValue;
        Assert.Equal(25, game.Gs.coinsCount);
        Assert.True(game.Shown("UIVideoAd") && ad.UIPostAd.activeSelf && !ad.UIConnecting.activeSelf);
        Assert.Contains("You have received 25 coins", shown);
        // The post-ad panel shows this payout next to the offer for the next ad.
        Assert.Contains("+25 | +" + next + " | You", shown);
        Assert.Contains("[UICurrency] 0 | 25", shown);

        game.Do("press UIVideoAd.WatchAnother");
        Assert.Equal(25 + next, game.Gs.coinsCount);
        Assert.Contains("You have received " + next + " coins", game.Player.Show());

        game.Do("press UIVideoAd.Close");
        Assert.False(game.Shown("UIVideoAd"));
        // Closing refreshes the machine's offer text to the value now current.
        Assert.Equal("+ " + game.Gs.currentAdValue + " 金币", offer.text);
        game.Restart();
        Assert.Equal(25 + next, game.Gs.coinsCount);
    }

    [Fact]
    public void BoostVideoBoostsForAQuarterHourThenSaysItEnded()
    {
        using var game = new TestGame();
        EndRun(game);
        UIGameOver gameOver = game.Ui<UIGameOver>("UIGameOver");
        Assert.True(gameOver.performanceBoostButton.activeSelf);

        game.Gs.ShowAd((int)adType.BoostPerformance);
        string shown = game.Do("wait 0");
        // The timer counts seconds: 15 minutes is 900, with 6 seconds allowed for time already
        // played.
        Assert.InRange(game.Gs.performanceBoostTimer, 14.9f * 60, 15 * 60);
        Assert.False(game.Shown("UIVideoAd"));
        Assert.True(game.Shown("UIBoostNotification"));
        Assert.Contains("Performance boosted! +1 to ALL stats for the next", shown);
        // The remaining time is printed as 14 or 15 minutes followed by two-digit seconds.
        Assert.Matches(@"1[45]m \d\ds", shown);
        Assert.False(gameOver.performanceBoostButton.activeSelf);
        Assert.Equal(gameState.GameOver, GameState.currentGameState);
        game.Do("wait 4");
        Assert.False(game.Shown("UIBoostNotification"));

        // Fifteen minutes later.
        typeof(GameState).GetField("performanceBoostEnd", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(game.Gs, DateTime.UtcNow.AddSeconds(-1));
        // The private end time was moved one second into the past by reflection; 0.1 s of play
        // lets GameState find it expired, clear the timer, show the notice and play the ended
        // sound.
        shown = game.Do("wait 0.1");
        Assert.Equal(0, game.Gs.performanceBoostTimer);
        Assert.True(game.Shown("UIBoostNotification"));
        Assert.Contains("Performance boost finished!", shown);
        Assert.Contains(SoundManager.Instance.sfxs, s => s.activeSelf && s.GetComponent<UnityEngine.AudioSource>().clip == SoundManager.Instance.sfx_statBoost_ended);
    }

    [Fact]
    public void SaveMeVideoContinuesTheRun()
    {
        using var game = new TestGame();
        Crash(game);
        // A score set after the crash must still be there once the run continues.
        game.Gs.board.score = 1234;
        UISaveMe saveMe = game.Ui<UISaveMe>("UISaveMe");
        Assert.True(saveMe.saveMeVideo.activeSelf);
        Assert.False(saveMe.saveMeGems.activeSelf);

        // Press path for the Save Me video, calling ShowAd with the argument 2.
        game.Do("press GameState.ShowAd 2");
        Assert.Equal(gameState.Game, GameState.currentGameState);
        Assert.False(game.Shown("UISaveMe") || game.Shown("UIVideoAd"));
        Assert.True(game.Shown("UIGame"));
        // Continuing keeps the score, counts one continue and clears crashed.
        Assert.Equal((1234, 1, false), (game.Gs.board.score, game.Gs.board.saveMeCount, game.Gs.board.crashed));
        // Five seconds later the run is still going, so Save Me's timeout does not end the
        // continued run.
        game.Do("wait 5");
        Assert.Equal(gameState.Game, GameState.currentGameState);
    }

    [Fact]
    public void SaveMeVideoWithNoAdToGiveShowsTheNoticeAndOkEndsTheRun()
    {
        string log = TestGame.NewTrackerLog();
        // The variable is set only around construction and is cleared right after, so later tests
        // in the same process start without it.
        Environment.SetEnvironmentVariable("SKATE_NO_ADS", "1");
        using var game = new TestGame();
        Environment.SetEnvironmentVariable("SKATE_NO_ADS", null);
        Crash(game);
        game.Do("press GameState.ShowAd 2");
        Assert.True(game.Shown("UIVideoAd") && game.Ui<UIVideoAd>("UIVideoAd").UINoAd.activeSelf);
        game.Do("press UIVideoAd.ButtonNoAdsOk");
        Assert.True(game.Shown("UIGameOver") && !game.Shown("UIVideoAd"));
        // Ending the run through the no-ad notice still posts a match line to the tracker log.
        Assert.StartsWith("Match MatchId=", System.IO.File.ReadAllText(log));
    }

    [Fact]
    public void DoubleUpVideoPaysThePinataAgain()
    {
        using var game = new TestGame();
        game.Gs.pickedUpPinata = true;
        Crash(game);
        game.Do("press UISaveMe.ButtonClose");
        // The pinata pays 25, the first ad value.
        Assert.Equal(25, game.Gs.coinsCount);

        game.Gs.ShowAd((int)adType.DoubleUp);
        string shown = game.Do("wait 0");
        // Doubling adds the same 25 again: 25 + 25 = 50.
        Assert.Equal(50, game.Gs.coinsCount);
        Assert.True(game.Ui<UIVideoAd>("UIVideoAd").UIDoubleUpPostAd.activeSelf);
        Assert.Contains("+50 | You doubled", shown);
        Assert.Contains("received a total of 50 coins", shown);

        game.Do("press UIVideoAd.DoubleUpClose");
        Assert.Equal(gameState.GameOver, GameState.currentGameState);
        Assert.False(game.Shown("UIVideoAd") || game.Shown("UIPinata"));
        Assert.True(game.Shown("UIGameOver"));
    }

    [Fact]
    public void UnavailableVideoWaitsTwelveSecondsThenGivesUp()
    {
        using var game = new TestGame();
        UIVideoAd ad = game.Ui<UIVideoAd>("UIVideoAd");
        game.Gs.rewardedPlacement.ready = false;
        OpenVending(game);
        game.Gs.ShowAd((int)adType.Coins);
        // With the placement not ready, the connecting screen waits. At 11.5 s its fill is nearly
        // empty, between 0.01 and 0.1.
        game.Do("wait 11.5");
        Assert.True(game.Shown("UIVideoAd") && ad.UIConnecting.activeSelf);
        Assert.InRange(ad.connectingFill.fillAmount, 0.01f, 0.1f);
        game.Do("wait 0.6");
        // By 12.1 s the screen has given up, with nothing paid and no ad shown.
        Assert.False(game.Shown("UIVideoAd"));
        Assert.Equal((0, 0), (game.Gs.coinsCount, game.Gs.rewardedPlacement.showCount));
        Assert.Equal(gameState.Vending, GameState.currentGameState);

        // An ad that loads during the wait is shown and pays.
        game.Gs.ShowAd((int)adType.Coins);
        game.Do("wait 2");
        // Readiness that arrives partway through the wait is picked up within 0.2 s.
        game.Gs.rewardedPlacement.ready = true;
        game.Do("wait 0.2");
        Assert.Equal((25, 1), (game.Gs.coinsCount, game.Gs.rewardedPlacement.showCount));
        Assert.True(ad.UIPostAd.activeSelf);
        game.Do("press UIVideoAd.Close");

        // While time is frozen the wait runs out all the same.
        game.Gs.rewardedPlacement.ready = false;
        // With timeScale at 0 the wait still ends after about 12 s, so the countdown does not
        // follow Time.timeScale.
        UnityEngine.Time.timeScale = 0;
        game.Gs.ShowAd((int)adType.Coins);
        game.Do("wait 12.3");
        Assert.False(game.Shown("UIVideoAd"));
        // timeScale is static, so it is set back to 1 before the next steps.
        UnityEngine.Time.timeScale = 1;

        // For Save Me the run ends.
        game.Do("press UIVending.ButtonBack");
        Crash(game);
        game.Do("press GameState.ShowAd 2");
        // For Save Me, giving up ends the run: Game Over shows and saveMeCount stays at 0, with no
        // continue granted.
        game.Do("wait 12.1");
        Assert.Equal(gameState.GameOver, GameState.currentGameState);
        Assert.False(game.Shown("UIVideoAd") || game.Shown("UISaveMe"));
        Assert.True(game.Shown("UIGameOver"));
        Assert.Equal(0, game.Gs.board.saveMeCount);
    }

    // Game Over's offers

    [Fact]
    public void GameOverOffersASpinWhenOneIsAffordableOrFree()
    {
        using var game = new TestGame();
        UIGameOver gameOver = game.Ui<UIGameOver>("UIGameOver");
        // The cases are: a free spin due now with no coins; 100 coins with the free spin a day
        // away; and 40 coins with the free spin a day away. Only the last gets no spin offer.
        foreach (var (coins, freeIn, offer) in new[] { (0, 0, true), (100, 24, true), (40, 24, false) })
        {
            game.Gs.coinsCount = coins;
            game.Gs.freeSpinTime = DateTime.UtcNow.AddHours(freeIn);
            string shown = EndRun(game);
            Assert.Equal(gameState.GameOver, GameState.currentGameState);
            Assert.Equal(offer ? "旋转可用!" : "获得奖励!", gameOver.buttonSpinNowText.text);
            if (offer)
                Assert.DoesNotContain("下次金币奖励", shown);
            else
                Assert.Contains("60 下次金币奖励", shown);
        }
    }

    [Fact]
    public void GameOverVendingButtonEndsTheTutorialAndTheButtonsShowAgainAfterIt()
    {
        using var game = new TestGame();
        Assert.Contains("免费奖品!", EndRun(game));
        game.Do("press UIGameOver/ButtonSpinNow");
        game.Do("press UIVending/ButtonBack");
        // After one visit to the machine, the label from the first Game Over is gone and the
        // machine's normal label shows.
        string shown = game.Do("wait 1");
        Assert.Contains("自动售货机 | 旋转可用!", shown);
        Assert.DoesNotContain("免费奖品!", shown);
    }

    [Fact]
    public void PerformanceBoostPanelShowsTheSelectedBoardAndCharacter()
    {
        using var game = new TestGame();
        Data.Board board = game.Gs.data.GetBoard(game.Gs.data.selectedBoardId);
        Data.Character character = game.Gs.data.GetCharacter(game.Gs.data.selectedCharacterId);
        (board.height, board.acceleration, character.technique, character.coincentration) = (2, 4, 6, 8);
        EndRun(game);
        UIGameOver gameOver = game.Ui<UIGameOver>("UIGameOver");

        // Opened by calling the method directly; "wait 0" then lets the panel draw.
        gameOver.ButtonPerformanceBoost();
        game.Do("wait 0");
        Assert.True(gameOver.UIPerformanceBoost.activeSelf);
        // Stats of 2, 4, 6 and 8 show as fills of 0.2, 0.4, 0.6 and 0.8, so each fill is the stat
        // divided by 10.
        Assert.Equal(new[] { 0.2f, 0.4f, 0.6f, 0.8f }, new[] { gameOver.heightUpgradeFill, gameOver.accelerationUpgradeFill,
            gameOver.techniqueTrainFill, gameOver.coincentrationTrainFill }.Select(f => f.fillAmount), (a, b) => Math.Abs(a - b) < 1e-5);
        Assert.False(game.Shown("UIDeck"));

        // The deck is hidden while the panel is open and comes back when escape closes it, still
        // in Game Over.
        game.Do("key escape");
        Assert.False(gameOver.UIPerformanceBoost.activeSelf);
        Assert.True(game.Shown("UIDeck"));
        Assert.Equal(gameState.GameOver, GameState.currentGameState);
    }

    // Save Me with gems

    [Fact]
    public void SaveMeWithGemsSpendsThemAndContinuesTheRun()
    {
        using var game = new TestGame();
        game.Gs.goldCount = 3;
        // With two earlier continues, the offer switches from a video to gems.
        Crash(game, saveMeCount: 2);
        UISaveMe saveMe = game.Ui<UISaveMe>("UISaveMe");
        Assert.True(saveMe.saveMeGems.activeSelf && !saveMe.saveMeVideo.activeSelf);
        // This continue costs 2 gems.
        Assert.Equal("2", saveMe.gemsCountText.text);

        game.Do("press UISaveMe.SaveMeGems");
        Assert.Equal(gameState.Game, GameState.currentGameState);
        Assert.False(game.Shown("UISaveMe"));
        // The 3 gems minus 2 leaves 1, and the continue count rises from 2 to 3.
        Assert.Equal((1, 3), (game.Gs.goldCount, game.Gs.board.saveMeCount));
        game.Restart();
        // The spent gems stay spent after a restart.
        Assert.Equal(1, game.Gs.goldCount);
    }

    [Fact]
    public void SaveMeWithTooFewGemsEndsTheRun()
    {
        using var game = new TestGame();
        game.Gs.goldCount = 1;
        Crash(game, saveMeCount: 2);

        game.Do("press UISaveMe.SaveMeGems");
        // 1 gem is short of the 2 needed. The not-enough dialog shows, the run ends at Game Over,
        // and neither gems nor the continue count change.
        Assert.True(game.Shown("UINotEnoughGems"));
        Assert.Equal(gameState.GameOver, GameState.currentGameState);
        Assert.False(game.Shown("UISaveMe"));
        Assert.True(game.Shown("UIGameOver"));
        Assert.Equal((1, 2), (game.Gs.goldCount, game.Gs.board.saveMeCount));
    }

}
