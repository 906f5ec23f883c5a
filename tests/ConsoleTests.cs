/*
 * Each test builds a TestGame, a release build unless developmentBuild is set, and presses buttons
 * by scene path or by screen and method name with optional arguments. It then checks the reply or
 * the state in Gs. Restart reloads the game so that a test can see what was saved.
 */
using System;
using SA.Android.Vending.Billing;
using Xunit;

/// <summary>
/// The console's commands as a player types them: press reaches only the buttons shown, the
/// scene's buttons do their jobs, and slips are answered.
/// </summary>
public class ConsoleTests
{
    [Fact]
    public void ReleaseStartRefusesButtonsNotShown()
    {
        using var game = new TestGame();
        // A press by path answers with "at" and the path, while a press by screen method answers
        // with "for", the method and its arguments.
        Assert.Equal("No button shown at UIMainMenu/ButtonRateTest", game.Do("press UIMainMenu/ButtonRateTest"));
        // With the free spin an hour away, the machine's free-coins text is not shown, and none of
        // the refused presses below may change the printed screen.
        game.Gs.freeSpinTime = DateTime.UtcNow.AddHours(1);
        game.Do("press UIMainMenu/ButtonVendingMachine");
        string before = game.Player.Show();
        Assert.DoesNotContain("免费金币", before);
        Assert.Equal("No button shown for UIVending.DebugButton", game.Do("press UIVending.DebugButton"));
        Assert.Equal("No button shown for UIVending.ButtonSpin true", game.Do("press UIVending.ButtonSpin true"));
        Assert.Equal("No button shown for UIVending.SpinGold", game.Do("press UIVending.SpinGold"));
        Assert.Equal(before, game.Player.Show());
    }

    [Fact]
    public void LockAllButtonLocksWhatWasUnlockedAndSavesIt()
    {
        using var game = new TestGame();
        game.Gs.data.characters[1].unlocked = true;
        game.Do("press UIMainMenu/ButtonVendingMachine");
        // The unlock was set only in memory; the lock pressed here is what Restart finds saved.
        game.Do("press UIVending.DebugButton2");
        game.Restart();
        Assert.False(game.Gs.data.characters[1].unlocked);
    }

    [Fact]
    public void PrizeButtonsCloseThePrizeAndSpinAgainSpins()
    {
        using var game = new TestGame();
        game.Gs.coinsCount = 200;
        game.Gs.freeSpinTime = DateTime.UtcNow.AddHours(1);
        game.Do("press UIMainMenu/ButtonVendingMachine");
        UIVending vending = game.Ui<UIVending>("UIVending");
        game.Do("press UIVending.ButtonSpin false");
        game.Do("wait 3.6");
        // ButtonSpin false makes the first paid spin, and its prize shows after 3.6 s. Again
        // starts a second spin, so the two spins take the 200 coins down to 0.
        Assert.Contains("旋转中..", game.Do("press UIVending/UIPrize/BgImage/ButtonAgain"));
        Assert.False(vending.UIPrize.activeSelf);
        Assert.Equal(0, game.Gs.coinsCount);
        game.Do("wait 3.6");
        game.Do("press UIVending/UIPrize/BgImage/ButtonManage");
        Assert.False(vending.UIPrize.activeSelf);
        Assert.Equal(2, game.Gs.prizesWonCount);
    }

    [Fact]
    public void LockedItemsOfferBuyAndTheVendingMachine()
    {
        using var game = new TestGame();
        game.Do("press UIDeck/Deck/ButtonMap");
        game.Do("press UIMap.ButtonBuy flipskater.iap.location03");
        game.Do("press UIPurchase/okButton");
        game.Do("press UIDeck/Deck/ButtonCharacter");
        // An inline swipe from x 540 to 240 at height 1400, with no wait until after the lift, to
        // reach the second character.
        foreach (string touch in new[] { "down 540 1400", "move 240 1400", "move 240 1400", "up 240 1400" })
            game.Do("touch " + touch);
        game.Do("wait 1");
        game.Do("press UICharacter.ButtonBuy");
        // Purchases are requested in press order: the map location first, then the character's
        // store id.
        Assert.Equal(new[] { "flipskater.iap.location03", game.Gs.data.characters[1].iap_id }, AN_Billing.purchaseRequests);
        game.Do("press UIPurchase/okButton");
        game.Do("press UICharacter/vendingButton");
        Assert.Equal(gameState.Vending, GameState.currentGameState);
    }

    [Fact]
    public void HelpAndNotEnoughGemsDialogButtonsCloseThem()
    {
        using var game = new TestGame();
        game.Do("press UIDeck/Deck/ButtonTricks");
        game.Do("press UITrick.ButtonHelpPoints");
        game.Do("press UIHelpPoints/BgImage/ButtonVending");
        Assert.False(game.Shown("UIHelpPoints"));
        Assert.Equal(gameState.Vending, GameState.currentGameState);

        game.Gs.freeSpinTime = DateTime.UtcNow.AddHours(1);
        game.Do("wait 0");
        // Spinning with false while the free spin is still an hour away opens the not-enough-gems
        // dialog here.
        game.Do("press UIVending.ButtonSpin false");
        game.Do("press UINotEnoughGems/BgImage/ButtonBack");
        Assert.False(game.Shown("UINotEnoughGems"));
    }

    [Fact]
    public void TypedSlipsAreAnsweredAndTheGameGoesOn()
    {
        using var game = new TestGame(developmentBuild: true);
        // Each malformed command gets a one-line answer instead of failing, and the debug dialog
        // is still shown after them.
        Assert.Equal("touch takes x and y as numbers", game.Do("touch down abc def"));
        Assert.Equal("key takes escape (the Back key)", game.Do("key space"));
        game.Do("press UIMainMenu/buttonDebug");
        Assert.Equal("Cannot read abc as a number", game.Do("press UIDebug.OnGameSpeedValueChange gameSpeedSlider=abc"));
        Assert.Equal("Cannot read yes as true or false", game.Do("press UIDebug.OnKeepSpeedToggleChanged keepSpeedToggle=yes"));
        Assert.True(game.Shown("UIDebug"));
    }
}
