/*
 * Tests that player progress survives a restart. Each test builds a TestGame, changes state
 * directly on game.Gs or by driving screens with game.Do commands, then calls Restart and reads
 * the values back. Together they cover currencies and unlock data, the encoding of the save file
 * and how an edited entry loads, location and board selection, an unpaid store purchase, board
 * upgrades paid with duplicates, and the sound and music switches.
 */
using System.IO;
using System.Linq;
using SA.Android.Vending.Billing;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void BaseValuesAndDataSurviveRestart()
    {
        using var game = new TestGame();
        game.Gs.coinsCount = 123;
        game.Gs.goldCount = 4;
        game.Gs.pinataCount = 2;
        game.Gs.data.GetCharacter(1).unlocked = true;
        game.Gs.SaveBase();

        game.Restart();
        Assert.Equal(123, game.Gs.coinsCount);
        Assert.Equal(4, game.Gs.goldCount);
        Assert.Equal(2, game.Gs.pinataCount);
        Assert.True(game.Gs.data.GetCharacter(1).unlocked);
        // The currency bar shows gems first and then coins, so 4 gems and 123 coins read "4 |
        // 123".
        Assert.Contains("[UICurrency] 4 | 123", game.Player.Show());
    }

    [Fact]
    public void SaveFileHoldsNoPlainEntryAndAnEditedValueReadsAsDefault()
    {
        using var game = new TestGame();
        game.Gs.ShowAd((int)adType.Coins);
        string[] lines = File.ReadAllLines(game.SavePath);
        // After a 25-coin ad the save file holds neither the key name in plain text nor a line
        // ending in the plain value 25.
        Assert.DoesNotContain(lines, line => line.Contains("coins") || line.EndsWith("\t25"));
        game.Restart();
        // Even though the file is encoded, the 25 coins load back after the restart.
        Assert.Equal(25, game.Gs.coinsCount);

        // Swaps the 50th character from the end of every line between A and B. After this edit the
        // coins load as the default 0 rather than 25, so an altered entry reads as absent.
        File.WriteAllLines(game.SavePath, lines.Select(line => line[..^50] + (line[^50] == 'A' ? 'B' : 'A') + line[^49..]));
        game.Restart();
        Assert.Equal(0, game.Gs.coinsCount);
    }

    [Fact]
    public void SelectionMadeJustBeforeLeavingIsThereAtTheNextStart()
    {
        using var game = new TestGame();
        game.Gs.data.locations[1].unlocked = true;
        game.Do("press UIDeck/Deck/ButtonMap");
        game.Do("press UIMap.ButtonSelect flipskater.iap.location03");
        // Leaving the map with "back" right after choosing is enough for the restart to find the
        // choice; no other save step is taken.
        game.Do("back");
        game.Restart();
        Assert.Equal(2, game.Gs.data.selectedLocationId);

        game.Do("press UIDeck/Deck/ButtonMap");
        game.Do("press UIMap.ButtonSelect flipskater.iap.location01");
        // The same check when leaving through "quit": location01 reads back as id 0.
        game.Do("quit");
        game.Restart();
        Assert.Equal(0, game.Gs.data.selectedLocationId);
    }

    [Fact]
    public void StoreShowsPricesAndUnpaidPurchaseChangesNothing()
    {
        using var game = new TestGame();
        game.Gs.coinsCount = 50;
        game.Do("press UIMainMenu/ButtonStore");
        // The store lists each character with its price.
        Assert.Contains("萨娜 | ¥6.00", game.Do("show"));

        game.Do("press UIStore.ButtonBuy flipskater.iap.character03");
        // Exactly one billing request is recorded for the character. With no payment completing,
        // the purchase dialog reports failure, and neither the unlock nor the 50 coins change.
        Assert.Equal(new[] { "flipskater.iap.character03" }, AN_Billing.purchaseRequests);
        Assert.True(game.Shown("UIPurchase"));
        Assert.Equal("购买失败", game.Ui<UIPurchase>("UIPurchase").headerText.text);
        Assert.False(game.Gs.data.GetCharacter("flipskater.iap.character03").unlocked);
        Assert.Equal(50, game.Gs.coinsCount);
        game.Do("press UIPurchase/okButton");
        Assert.False(game.Shown("UIPurchase"));

        game.Do("press UIStore.ButtonBack");
        Assert.Equal(gameState.MainMenu, GameState.currentGameState);
    }

    [Fact]
    public void BoardSelectionKeepsUnlockedBoardAndIgnoresLockedOne()
    {
        using var game = new TestGame();
        game.Do("press UIDeck/Deck/ButtonBoards");
        Assert.Equal(gameState.Board, GameState.currentGameState);
        game.Do("press UIBoard.ButtonNext");
        // Board 1 is locked, so no Select button is shown; Do returns the harness message instead
        // of pressing.
        Assert.Equal("No button shown for UIBoard.ButtonSelect", game.Do("press UIBoard.ButtonSelect"));
        Assert.Equal(0, game.Gs.data.selectedBoardId);
        Assert.True(game.Ui<UIBoard>("UIBoard").buyButton.activeSelf);

        game.Gs.data.boards[1].unlocked = true;
        // Stepping back and forward again returns to board 1 with its new unlocked state, and
        // Select is then offered.
        game.Do("press UIBoard.ButtonPrevious");
        game.Do("press UIBoard.ButtonNext");
        game.Do("press UIBoard.ButtonSelect");
        Assert.Equal(1, game.Gs.data.selectedBoardId);
        Assert.True(game.Ui<UIBoard>("UIBoard").selectedButton.gameObject.activeSelf);
        game.Restart();
        Assert.Equal(1, game.Gs.data.selectedBoardId);
    }

    [Fact]
    public void BoardDuplicateUpgradesAStat()
    {
        using var game = new TestGame();
        Data.Board board = game.Gs.data.boards[0];
        board.duplicates = 1;
        game.Do("press UIDeck/Deck/ButtonBoards");
        Assert.True(game.Ui<UIBoard>("UIBoard").upgradeButtons.activeSelf);
        // One duplicate pays for exactly one upgrade. The first press raises height from 0 to 1
        // and uses up the duplicate; the second press, with none left, leaves height at 1.
        game.Do("press UIBoard.ButtonUpgrade 0");
        Assert.Equal(1, board.height);
        Assert.Equal(0, board.duplicates);
        game.Do("press UIBoard.ButtonUpgrade 0");
        Assert.Equal(1, board.height);
    }

    [Fact]
    public void SoundAndMusicSwitchedOffAreSavedAndReadBack()
    {
        using var game = new TestGame();
        game.Do("press UIMainMenu/ButtonSettings");
        game.Do("press UISettings.ButtonSound");
        Assert.False(game.Gs.soundOn);
        Assert.True(game.Ui<UISettings>("UISettings").soundToggle.transform.Find("ImageOff").gameObject.activeSelf);

        Assert.True(game.Gs.music.isPlaying);
        game.Do("press UISettings.ButtonMusic");
        // The music is checked only after 1.1 s; the test does not expect it to stop at the moment
        // of the press.
        game.Do("wait 1.1");
        Assert.False(game.Gs.music.isPlaying);

        game.Restart();
        Assert.False(game.Gs.soundOn);
        Assert.False(game.Gs.musicOn);
        game.Do("press UIMainMenu/ButtonSettings");
        // After the restart the settings screen hides ImageOn, so the toggle is drawn from the
        // flag that was loaded.
        Assert.False(game.Ui<UISettings>("UISettings").soundToggle.transform.Find("ImageOn").gameObject.activeSelf);
    }
}
