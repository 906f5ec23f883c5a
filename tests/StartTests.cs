/*
 * Checks the starting screen and empty wallet, that rejected input changes nothing shown, and that
 * a button grows while held and settles on release. Each test drives its own TestGame, whose
 * disposal deletes the save and fails if any script threw.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void GameStartsAtMainMenuWithWalletShown()
    {
        using var game = new TestGame();
        string shown = game.Player.Show();
        Assert.Equal(gameState.MainMenu, GameState.currentGameState);
        Assert.False(game.Shown("UILoadingScreen"));
        Assert.True(game.Shown("UIMainMenu"));
        Assert.Contains("[UICurrency] 0 | 0", shown);
        Assert.Contains("coins 0, gems 0", shown);
    }

    [Fact]
    public void UnknownCommandOrButtonIsAnsweredAndChangesNothing()
    {
        using var game = new TestGame();
        string before = game.Player.Show();
        Assert.StartsWith("Unknown command: jump", game.Do("jump"));
        Assert.Equal("No button shown at UIMainMenu/NoSuchButton", game.Do("press UIMainMenu/NoSuchButton"));
        Assert.Equal("No button shown for UIVending.ButtonSpin false", game.Do("press UIVending.ButtonSpin false"));
        // Comparing the whole Show text proves neither rejected input changed any state.
        Assert.Equal(before, game.Player.Show());
    }
}

public class SceneHelperTests
{
    [Fact]
    public void ButtonPopsWhilePressedAndSettlesWhenReleased()
    {
        using var game = new TestGame();
        UnityEngine.GameObject play = game.Screen("UIMainMenu").transform.Find("ButtonPlay").gameObject;
        var trigger = play.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        // Triggers are taken by index, so this depends on the order the entries were added.
        trigger.triggers[0].callback.Invoke(new UnityEngine.EventSystems.PointerEventData());
        game.Do("wait 0.1");
        Assert.True(play.transform.localScale.x > 1.05f);
        trigger.triggers[1].callback.Invoke(new UnityEngine.EventSystems.PointerEventData());
        // Equality with no wait means release restores the scale at once.
        Assert.Equal(1f, play.transform.localScale.x);
    }
}
