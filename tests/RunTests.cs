/*
 * Plays real runs through a TestGame. StartRun marks the tutorial done, presses Play and taps to
 * drop in. Jump waits for the board to leave the ramp, holds a touch for a set time and waits
 * until the board is back on the ramp, so the hold length decides between a clean flip and a
 * crash. WaitUntil advances one frame at a time until its condition holds or its time limit runs
 * out, then asserts the condition. The tests check scoring, crashes, Save Me and Game Over texts,
 * pickups, the first-run tutorial, trick buttons, pause, and the match line written to the tracker
 * log.
 */
using System;
using TMPro;
using UnityEngine;
using Xunit;

public class RunTests
{
    /// <summary>Steps frames until the condition holds, at most the given seconds of play.</summary>
    static void WaitUntil(TestGame game, Func<bool> condition, float seconds = 5f)
    {
        // Each step adds Player.Frame seconds to t, so the limit is a count of frames. The final
        // assert fails the test if the limit ran out first.
        for (float t = 0; t < seconds && !condition(); t += Player.Frame)
        {
            game.Player.Step(1);
        }
        Assert.True(condition());
    }

    /// <summary>Rides to the next wall, holds the touch for holdSeconds in the air, and lands.</summary>
    static void Jump(TestGame game, float holdSeconds)
    {
        Board board = game.Gs.board;
        // Waits for the board to leave the ramp so the touch is made in the air.
        WaitUntil(game, () => !board.onRamp);
        game.Do("touch down");
        game.Do("wait " + holdSeconds);
        game.Do("touch up");
        WaitUntil(game, () => board.onRamp);
    }

    /// <summary>
    /// Holding 0.8 s lands one clean flip, while 1 s turns too far and crashes, as the tests below
    /// show.
    /// </summary>
    const float OneFlip = 0.8f;
    const float TooFar = 1f;

    /// <summary>A player who has done the tutorial presses Play and taps to drop in.</summary>
    internal static TestGame StartRun()
    {
        var game = new TestGame();
        game.Gs.tutorialComplete = true;
        game.Do("press UIMainMenu/ButtonPlay");
        // One tap drops the board in and starts riding.
        game.Do("touch down");
        game.Do("touch up");
        return game;
    }

    [Fact]
    public void RunWithTouchScoresAndGameOverShowsIt()
    {
        string log = TestGame.NewTrackerLog();
        using var game = StartRun();
        Jump(game, OneFlip);
        // One flip scores 100, and the HUD shows the same score.
        Assert.Equal(100, game.Gs.board.score);
        Assert.Equal("100", game.Gs.uiGame.scoreText.text);

        Jump(game, TooFar);
        Assert.True(game.Gs.board.crashed);
        game.Do("wait 2");
        Assert.True(game.Shown("UISaveMe"));
        // A score above the stored best shows the new-record text on Save Me.
        Assert.StartsWith("新的记录!", game.Ui<UISaveMe>("UISaveMe").infoText.text);

        game.Do("press UISaveMe.ButtonClose");
        Assert.Equal(gameState.GameOver, GameState.currentGameState);
        UIGameOver gameOver = game.Ui<UIGameOver>("UIGameOver");
        Assert.Equal("100", gameOver.scoreText.text);
        // The crash counts as a jump but not as a flip, giving 2 jumps and 1 flip.
        Assert.Equal("2", gameOver.jumpsText.text);
        Assert.Equal("1", gameOver.flipsText.text);
        Assert.True(gameOver.newRecord.activeSelf);
        Assert.Equal(1, game.Gs.gamesPlayed);
        // The match line carries a generated hex id, the score and the selected location's key.
        Assert.Matches("^Match MatchId=[0-9a-f-]+ score=100 location=flipskater.iap.location01$", System.IO.File.ReadAllText(log).Trim());

        game.Do("wait 2");
        game.Restart();
        // The best score was written to the selected location, so it reads back as 100 after the
        // restart.
        Assert.Equal(100, game.Gs.data.GetLocation(game.Gs.data.selectedLocationId).highscore);
    }

    [Fact]
    public void BadLandingCrashesAndSaveMeTimesOutToGameOver()
    {
        using var game = StartRun();
        // With the best at 500 and a score of 0, Save Me shows the 500 points needed; the text
        // breaks across lines, so newlines are replaced before comparing.
        game.Gs.data.GetLocation(0).highscore = 500;
        Jump(game, TooFar);
        Assert.True(game.Gs.board.crashed);
        Assert.Equal(0, game.Gs.board.score);
        game.Do("wait 2");
        Assert.Equal("再接再厉吧! 500分破纪录啊", game.Ui<UISaveMe>("UISaveMe").infoText.text.Replace("\n", " "));
        // With no choice made, Save Me times out to Game Over within the next 4 s.
        game.Do("wait 4");
        Assert.Equal(gameState.GameOver, GameState.currentGameState);
        Assert.False(game.Ui<UIGameOver>("UIGameOver").newRecord.activeSelf);
    }

    [Fact]
    public void PinataPickedUpInRunOpensWhenRunEnds()
    {
        using var game = StartRun();
        // Three clean jumps in this run pick up a pinata along the way.
        for (int i = 0; i < 3; i++)
        {
            Jump(game, OneFlip);
        }
        Assert.True(game.Gs.pickedUpPinata);
        Assert.True(game.Shown("UIPinataNotification"));
        Jump(game, TooFar);
        game.Do("wait 2");
        game.Do("press UISaveMe.ButtonClose");
        Assert.Equal(gameState.Pinata, GameState.currentGameState);
        Assert.False(game.Gs.pickedUpPinata);
    }

    [Fact]
    public void PickupInBoardsLaneAddsCoinOneInAnotherLaneDoesNot()
    {
        using var game = StartRun();
        // Two pickups at x = 5: one in lane 0 and one at z = 3 in lane 1. The private pickups list
        // is read by reflection to find the spawned objects.
        game.Gs.SpawnPickup(new Vector3(5, 2, 0), 0);
        game.Gs.SpawnPickup(new Vector3(5, 2, 3), 1);
        var spawned = (System.Collections.Generic.List<Pickup>)typeof(GameState).GetField("pickups", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(game.Gs);
        Pickup inLane = spawned.Find(p => p.active && p.lane == 0 && p.transform.position.x == 5);
        Pickup otherLane = spawned.Find(p => p.active && p.lane == 1);
        int coins = game.Gs.coinsCount;
        Jump(game, OneFlip);
        Assert.False(inLane.active);
        Assert.True(otherLane.active);
        // Coins rise by the run's pickup count, and the HUD shows that count.
        Assert.Equal(coins + game.Gs.board.pickups, game.Gs.coinsCount);
        Assert.Equal(game.Gs.board.pickups.ToString(), game.Gs.uiGame.pickupText.text);
    }

    [Fact]
    public void FirstRunTutorialTeachesTheSpinAndForgivesABadLanding()
    {
        using var game = new TestGame();
        Assert.Contains("点击开始", game.Do("press UIMainMenu/ButtonPlay"));
        game.Do("press UIGame.TutorialButtonPressed");
        Assert.Contains("轻拍并保持旋转", game.Do("wait 1.5"));
        // The prompt freezes play by setting timeScale to 0.
        Assert.Equal(0, Time.timeScale);

        game.Do("press UIGame.TutorialButtonPressed");
        game.Do("touch down");
        game.Do("wait " + TooFar);
        game.Do("touch up");
        Assert.Contains("着陆时，确保你的冲浪板是对齐的", game.Do("wait 1"));
        // In the tutorial a hold long enough to crash elsewhere is forgiven, and a landing hint
        // shows instead.
        Assert.False(game.Gs.board.crashed);
        Assert.Contains("(点击继续)", game.Do("wait 5.5"));

        game.Do("press UIGame.TutorialButtonPressed");
        Assert.Contains("持续旋转", game.Do("wait 1.5"));
        game.Do("press UIGame.TutorialButtonPressed");
        Jump(game, OneFlip);
        Assert.Contains("旋转得越高越好!", game.Do("show"));
        Assert.True(game.Gs.tutorialComplete);
        // Finishing the tutorial marks it complete and counts the flip.
        Assert.Equal(1, game.Gs.board.flipCount);
    }

    [Fact]
    public void PauseAndResumeInTheTutorialsFrozenTakeOffKeepTheBoardInTheAir()
    {
        using var game = new TestGame();
        game.Do("press UIMainMenu/ButtonPlay");
        game.Do("press UIGame.TutorialButtonPressed");
        game.Do("wait 1.5");
        // Two backs pause and then resume while play is frozen at take-off; the board must still
        // be in the air afterwards.
        game.Do("back");
        game.Do("back");
        Assert.False(game.Gs.board.onRamp);
    }

    [Fact]
    public void TrickButtonInTheAirScoresTheTrick()
    {
        using var game = new TestGame();
        game.Gs.tutorialComplete = game.Gs.trickTutorialComplete = true;
        game.Gs.data.tricks[2].unlocked = game.Gs.data.tricks[2].activated = true;
        game.Do("press UIMainMenu/ButtonPlay");
        // Only unlocked and activated tricks get a button: trick 2 shows and trick 1 does not.
        Assert.True(game.Gs.uiGame.trickButtons[2].activeSelf);
        Assert.False(game.Gs.uiGame.trickButtons[1].activeSelf);
        game.Do("touch down");
        game.Do("touch up");
        WaitUntil(game, () => !game.Gs.board.onRamp);
        game.Do("press UIGame/trickButtonsHolder/TrickButton2");
        Assert.Equal("后挡板", game.Gs.uiGame.trickName.text);
        WaitUntil(game, () => game.Gs.board.onRamp);
        // The trick pressed in the air scores 100 on landing.
        Assert.Equal(100, game.Gs.board.score);
    }

    [Fact]
    public void PauseFreezesTheRunContinueResumesAndExitLeaves()
    {
        using var game = StartRun();
        game.Do("wait 1");
        game.Do("press UIGame.PauseButon");
        Assert.True(game.Gs.uiGame.UIPause.activeSelf);
        Vector3 position = game.Gs.board.transform.position;
        game.Do("wait 1");
        // After a full second paused, the board has not moved.
        Assert.Equal(position, game.Gs.board.transform.position);

        game.Do("press UIGame/UIPause/BgImage/ButtonContinue");
        game.Do("wait 0.2");
        Assert.NotEqual(position, game.Gs.board.transform.position);

        // Back also opens the pause menu; 0.3 s lets it appear before Exit is pressed.
        game.Do("back");
        game.Do("wait 0.3");
        game.Do("press UIGame/UIPause/BgImage/ButtonExit");
        Assert.Equal(gameState.MainMenu, GameState.currentGameState);
        // Exiting from pause restores timeScale to 1 and leaves the board waiting for the next
        // run.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(game.Gs.board.waiting);
    }

    [Fact]
    public void NewRunAfterExitShowsAFreshScore()
    {
        using var game = StartRun();
        Jump(game, OneFlip);
        game.Do("back");
        game.Do("wait 0.3");
        game.Do("press UIGame/UIPause/BgImage/ButtonExit");
        game.Do("press UIMainMenu/ButtonPlay");
        // The 100 from the exited run is not carried over: the next Play starts the HUD at 0.
        Assert.Equal("0", game.Gs.uiGame.scoreText.text);
    }

    [Fact]
    public void TapAtTheLipDoesAHandplantThatScoresWhenItsAnimationEnds()
    {
        using var game = StartRun();
        Board board = game.Gs.board;
        // Past x = 4 and moving, the board is at the lip, where a tap does a handplant rather than
        // a jump.
        WaitUntil(game, () => !board.waiting && board.transform.position.x > 4f);
        game.Do("touch down");
        game.Do("touch up");
        WaitUntil(game, () => board.currentTrick == 6);
        Assert.Equal("单手倒立", game.Gs.uiGame.trickName.text);
        // The handplant is not counted as a jump.
        Assert.Equal(0, board.jumpCount);
        WaitUntil(game, () => board.currentTrick == 0, 2f);
        // The score arrives only when currentTrick returns to 0 within 2 s, and the handplant is
        // worth 150.
        Assert.Equal(150, board.score);
        game.Do("wait 0.3");
        // After the handplant the board has come back below x = 4.5.
        Assert.True(board.transform.position.x < 4.5f);
    }

    [Fact]
    public void BackDeclinesSaveMeThenLeavesGameOverForTheMenu()
    {
        using var game = StartRun();
        Jump(game, TooFar);
        game.Do("wait 2");
        // The first back declines Save Me. After a 1 s wait for Game Over's buttons, a second back
        // goes to the main menu with the board left waiting.
        game.Do("back");
        Assert.Equal(gameState.GameOver, GameState.currentGameState);
        game.Do("wait 1");
        game.Do("back");
        Assert.Equal(gameState.MainMenu, GameState.currentGameState);
        Assert.True(game.Gs.board.waiting);
    }
}
