/*
 * Tests PModGameplay through GameTest's helpers: spawn injection, a run to completion,
 * disqualification by infinite time, pausing, the once-a-run king message, score ordering and
 * timer text.
 */
using PMod;
using PMod.Save;
using PMod.Score;
using System.Collections.Generic;
using Xunit;

public class GameplayTests : GameTest
{
    [Fact]
    public void InjectSpawnState()
    {
        gameplay.InjectSpawnState();
        // Injection writes straight into SimulationNativeMethods' arrays and GlobalWork, so they
        // are read back directly.
        Assert.Equal(8f, SimulationNativeMethods.radius[0]);
        Assert.Equal("(-4.18, 0, -2)", SimulationNativeMethods.translation[0].ToString());
        Assert.Equal(2, gWork.playArea);
    }

    [Fact]
    public void RunToCompletion()
    {
        // Collected before StartPhysics, so type 9 is baseline and absent from the attach order.
        gWork.dicCollectedProps[0][9] = 1;
        SimulationNativeMethods.SetKatamariTranslation(0, 0f, 0f, 0f);
        gameplay.StartPhysics();
        // A move of 1 on x before the first tick gives an observed velocity of 1.
        SimulationNativeMethods.SetKatamariTranslation(0, 1f, 0f, 0f);
        Tick(10f, 5);
        Assert.Equal(1f, gameplay.CurrentObservedVelocity().x);
        Tick(20f, 7);
        Tick(21f, 5);
        Assert.True(gameplay.CurrentRunState().IsValidCompletion());
        // Three ticks yet 2 frames: the expected time is that of the tick that first reached the
        // clear diameter of 20.
        Assert.Equal(2, ((TimeScore)gameplay.CurrentRunState().score).igtFrames);
        Assert.Equal(new List<int> { 5, 7, 5 }, gameplay.AttachedObjectOrder());
    }

    [Fact]
    public void InfiniteTimeDisqualifies()
    {
        gameplay.infiniteRemainingTime = true;
        gameplay.StartPhysics();
        Tick();
        Tick();
        // Disqualified at 1 frame, while the timer shows 2 frames, or 33 ms, in red.
        Assert.Equal(1, gameplay.CurrentRunState().dqTime.igtFrames);
        Assert.Equal("<color=red>0:00.033</color>", gameplay.TimerText());
    }

    [Fact]
    public void PauseAndUnpause()
    {
        var events = new List<object>();
        EventBus.Instance.Subscribe(PAUSE_MENU_EVENT.GAME_PAUSED, events.Add);
        EventBus.Instance.Subscribe(VOID_EVENT.GAME_UNPAUSED, events.Add);
        PauseMenu menu = new PauseMenu();
        gameplay.PauseGame(menu);
        Assert.True(gameplay.isPaused && gWork.player[0].paused);
        gameplay.UnpauseGame();
        Assert.False(gameplay.isPaused || gWork.player[0].paused);
        // Pausing emits the menu as argument and unpausing emits null, in that order.
        Assert.Equal(new object[] { menu, null }, events);
    }

    [Fact]
    public void King1stMessageOnceARun()
    {
        var msg = DefineEnum.GAMEMSG_1ST.FIRST_ROLL;
        gameplay.StartPhysics();
        // The array's elements are evaluated left to right, so the first call gives true and the
        // second false.
        Assert.Equal(new[] { true, false }, new[] { gameplay.TryTriggerKing1stMessage(msg), gameplay.TryTriggerKing1stMessage(msg) });
        gameplay.StartPhysics();
        Assert.True(gameplay.TryTriggerKing1stMessage(msg));
    }

    [Fact]
    public void ScoresCompareByWhatWins()
    {
        Assert.True(new SizeScore { diameterCm = 2f }.CompareTo(new SizeScore { diameterCm = 1f }) > 0);
        // The right score's moreWins is false, but the left's true decides.
        Assert.True(new CountScore { count = 2, moreWins = true }.CompareTo(new CountScore { count = 1 }) > 0);
        Assert.True(new CountScore { count = 2 }.CompareTo(new CountScore { count = 1 }) < 0);
    }

    [Fact]
    public void TimerFormats()
    {
        Assert.Equal("1:02.050", PModStrings.ConvertFramesToString(3723, TIMER_FORMAT_TAG.M_SS_MMM));
        Assert.Equal("62", PModStrings.ConvertFramesToString(3723, TIMER_FORMAT_TAG.SS));
    }
}
