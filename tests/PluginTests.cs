/*
 * Exercises the plugin layer directly: a callback queue that TryInvokeEvents drains, the
 * development-build check in PluginsUtils, and the handle-based match-event API in Implementation,
 * which writes each posted event as one line of the tracker log. A second class builds a TestGame
 * and checks what the Tapjoy binding's scene and JSON helpers report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalraFen;
using GoliathSimple;
using Xunit;

public class PluginTests
{
    [Fact]
    public void QueuedCallbacksRunInOrderAndNullIsDropped()
    {
        var events = new CallbackEvents();
        var ran = new List<int>();
        events.AddEvent(() => ran.Add(1));
        events.AddEvent(null);
        // This callback queues another one while the queue is being drained. The first assertion
        // requires that new callback to run in the same TryInvokeEvents call, right after 2.
        events.AddEvent(() => { ran.Add(2); events.AddEvent(() => ran.Add(3)); });
        events.TryInvokeEvents();
        Assert.Equal(new[] { 1, 2, 3 }, ran);
        // A second drain adds nothing, so the count stays at 3: each invoked callback has left the
        // queue, including the one added mid-drain.
        events.TryInvokeEvents();
        Assert.Equal(3, ran.Count);
    }

    [Fact]
    public void PluginsUtilsReportTheBuild()
    {
        UnityEngine.Debug.isDebugBuild = true;
        Assert.True(PluginsUtils.IsDevelopmentBuild());
        UnityEngine.Debug.isDebugBuild = false;
        Assert.False(PluginsUtils.IsDevelopmentBuild());
    }

    [Fact]
    public void PostedEventLandsInTrackerLogAndDestroyedHandleFails()
    {
        string log = TestGame.NewTrackerLog();

        IntPtr ev = Implementation.MatchCreate();
        Assert.Equal(Result.Success, Implementation.MatchSetMatchId(ev, "run-7"));
        Assert.Equal(Result.Success, Implementation.MatchSetDuration(ev, 42));
        Assert.Equal(Result.Success, Implementation.MatchSetString(ev, "location", "lisbon"));
        Assert.Equal(Result.Success, Implementation.MatchPost(ev));
        Implementation.MatchDestroy(ev);

        // The line is the event kind followed by Name=value pairs in the order they were set:
        // MatchId, then Duration, then the custom location field.
        Assert.Equal("Match MatchId=run-7 Duration=42 location=lisbon", File.ReadAllText(log).Trim());
        // Once MatchDestroy has run, the same pointer is an unknown handle. Post and the setters
        // both return UnknownHandle, and the log still holds just the one line.
        Assert.Equal(Result.UnknownHandle, Implementation.MatchPost(ev));
        Assert.Equal(Result.UnknownHandle, Implementation.MatchSetInt(ev, "score", 1));
        Assert.Single(File.ReadAllLines(log));
    }
}

public class TapjoyInitTests
{
    [Fact]
    public void SceneEventsAndQueriesReachTapjoy()
    {
        using var game = new TestGame();
        Assert.True(TapjoyUnity.Internal.ApiBindingAndroid.installed);
        Assert.Equal("Main", TapjoyUnity.Internal.UnityDependency.activeScene.name);
        Assert.Contains(TapjoyUnity.Internal.UnityDependency.loadedScenes, s => s.path == "Assets/Scenes/Main.unity" && s.isValid);
        Assert.Equal(1, TapjoyUnity.Internal.UnityDependency.sceneCount());
        // Only the public field is serialized, written compactly with no spaces.
        Assert.Equal("{\"coins\":3}", TapjoyUnity.Internal.UnityDependency.ToJson(new Wallet { coins = 3 }));
    }

    public class Wallet { public int coins; }
}
