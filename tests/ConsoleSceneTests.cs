/*
 * Each test gets its own game, at the main menu through TestGame or mid-run through
 * RunTests.StartRun, types console commands into Do and checks the screen text Do returns, along
 * with state read from Gs, the screens and GameState. The using declaration disposes the game when
 * the test ends.
 */
using TMPro;
using Xunit;

/// <summary>
/// The console scene as a player meets it: texts only where the screens show them, the sound pool
/// ready for the first menu, a click on a dialog that has just appeared, the newsfeed's messages.
/// </summary>
public class ConsoleSceneTests
{
    [Fact]
    public void TrickBannerTextsHideWithItAndPickupsTextCountsTheCoins()
    {
        using var game = RunTests.StartRun();
        game.Do("wait 1");
        game.Do("touch down");
        // After the touch has been held for 0.8 s, the trick banner is printed with its score, and
        // at that moment the pickups text reads "1".
        Assert.Contains("外跳转 | 100", game.Do("wait 0.8"));
        Assert.Equal("1", game.Screen("UIGame").transform.Find("PickupsText").GetComponent<TextMeshProUGUI>().text);
        game.Do("touch up");
        Assert.DoesNotContain("外跳转", game.Do("wait 1.5"));
    }

    [Fact]
    public void PinataAndTheGameOverAfterItShowOnlyTheirOwnTexts()
    {
        using var game = RunTests.StartRun();
        // With both flags set, the run ends in the pinata state after the long hold and the 8 s
        // wait. The ad value is read first so that the message can be matched against it.
        game.Gs.pickedUpPinata = game.Gs.vendingTutorialComplete = true;
        int value = game.Gs.currentAdValue;
        game.Do("wait 1");
        game.Do("touch down");
        game.Do("wait 2");
        game.Do("touch up");
        string pinata = game.Do("wait 8");
        Assert.Equal(gameState.Pinata, GameState.currentGameState);
        Assert.Contains("你已经获取了" + value + " 个金币!", pinata);
        // The fixed coin text of another screen must not appear alongside the pinata message.
        Assert.DoesNotContain("24个金币", pinata);
        string gameOver = game.Do("back");
        Assert.Equal(gameState.GameOver, GameState.currentGameState);
        Assert.DoesNotContain("免费奖品!", gameOver);
    }

    [Fact]
    public void LockedItemTextsHideWithTheirButtons()
    {
        using var game = new TestGame();
        game.Do("press UIDeck/Deck/ButtonCharacter");
        MenuScreenTests.Swipe(game, 540, 240, 1400);
        Assert.Contains("¥6.00", game.Do("show"));
        MenuScreenTests.Swipe(game, 240, 540, 1400);
        Assert.DoesNotContain("¥6.00", game.Do("show"));
        game.Do("press UIDeck/Deck/ButtonTricks");
        MenuScreenTests.Swipe(game, 540, 240, 1000);
        // The pattern is a character class, so it fails if either character appears anywhere in
        // the printed tricks screen.
        Assert.DoesNotMatch("[开关]", game.Do("show"));
    }

    [Fact]
    public void VendingButtonsTextsHideWithTheButtons()
    {
        using var game = new TestGame();
        string free = game.Do("press UIMainMenu/ButtonVendingMachine");
        Assert.DoesNotContain("抽奖", free);
        Assert.DoesNotContain("| 100", free);
        string spinning = game.Do("press UIVending.ButtonSpin true");
        Assert.DoesNotContain("返回", spinning);
        Assert.DoesNotContain("免费奖品", spinning);
    }

    [Fact]
    public void StartWithRateConditionsMetShowsTheRateDialog()
    {
        using var game = new TestGame();
        game.Gs.gamesPlayed = 10;
        game.Gs.prizesWonCount = 1;
        game.Gs.SaveBase();
        game.Restart();
        Assert.True(game.Shown("UIRateUs"));
        // Saved values survive Restart, so the dialog is up at start and the play button
        // underneath it cannot be pressed.
        Assert.Equal("No button shown at UIMainMenu/ButtonPlay", game.Do("press UIMainMenu/ButtonPlay"));
    }

    [Fact]
    public void CharacterScreenPrintsOnlyTheTextsOfWhatItShows()
    {
        using var game = new TestGame();
        game.Gs.coinsCount = 100;
        Assert.Contains("已选择 | 风格 | 训练获取更多的积分 | 升级 |", game.Do("press UIDeck/Deck/ButtonCharacter"));
        Assert.Contains("训练获取更多的积分 | 升级! 0分 ", game.Do("press UICharacter.StartTraining 0"));
    }

    [Fact]
    public void ExitRightAfterPauseGoesToTheMainMenu()
    {
        using var game = RunTests.StartRun();
        game.Do("back");
        // The exit press right after back is refused; after a zero-length wait the same press goes
        // through.
        Assert.StartsWith("No button shown", game.Do("press UIGame/UIPause/BgImage/ButtonExit"));
        game.Do("wait 0");
        game.Do("press UIGame/UIPause/BgImage/ButtonExit");
        Assert.Equal(gameState.MainMenu, GameState.currentGameState);
    }

    [Fact]
    public void StartShowsTheUrgentNewsAndTheUnreadCount()
    {
        TestGame game = null;
        // The game is created inside the command so that the newsfeed line logged at start-up is
        // captured. The lambda ignores the null it is passed, and the using block disposes the
        // game afterwards.
        string log = MenuScreenTests.Logged(null, _ => (game = new TestGame()).Do("show"));
        using (game)
        {
            Assert.Contains("Newsfeed: 服务器将于今晚维护一小时", log);
            Assert.Contains("[UIMainMenu] 自动售货机 | 获得奖品 | 2", game.Do("show"));
        }
    }
}
