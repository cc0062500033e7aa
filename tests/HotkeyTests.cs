/*
 * Checks each debug hotkey by running one frame with the key down through GameTest.Frame and
 * reading what was logged or changed. The constructor, run before every test, starts physics and
 * puts the katamari at (3, 4, 5).
 */
using PMod.Debug;
using UnityEngine;
using Xunit;

public class HotkeyTests : GameTest
{
    public HotkeyTests()
    {
        gameplay.StartPhysics();
        SimulationNativeMethods.SetKatamariTranslation(0, 3f, 4f, 5f);
    }

    [Fact]
    public void F2ResetsGameTime()
    {
        GlobalManager.Instance.gYm_GameSetTime(500);
        Frame(KeyCode.F2);
        Assert.Equal(0, GlobalManager.Instance.gameTime);
    }

    [Fact]
    public void F3LogsProps()
    {
        Prop prop = new GameObject("Dice").AddComponent<Prop>();
        prop.u16MonoNameIdx = 7;
        gWork.listProp.Add(prop);
        // The prop's transform was never moved, so it prints (0, 0, 0).
        Assert.Contains("prop 7 Dice (0, 0, 0)", Frame(KeyCode.F3));
    }

    [Fact]
    public void F4LogsGameObjectNames() { Assert.Contains("[PMod] DebugGlobalHotkeys", Frame(KeyCode.F4)); }

    [Fact]
    public void F5MovesKatamariToOrigin()
    {
        Frame(KeyCode.F5);
        Assert.Equal(new Vector3(), SimulationNativeMethods.translation[0]);
    }

    [Fact]
    public void F6AdvancesOverlayAndWraps()
    {
        string first = Frame();
        Assert.Contains("GUI (10, 50): timer: 0:00.000", first);
        Assert.NotEqual(first, Frame(KeyCode.F6));
        // With the press above, this makes configs.Length presses, which wrap back to the first
        // page.
        for (int i = 1; i < DebugValues.Instance.configs.Length; i++) { Frame(KeyCode.F6); }
        Assert.Equal(first, Frame());
    }

    [Fact]
    public void F7LogsPlacement() { Assert.Contains("mission=MAS1 area=0 diameterCm=10 position=(3, 4, 5)", Frame(KeyCode.F7)); }

    [Fact]
    public void F10LogsCountsAndOrder()
    {
        Tick(10f, 5);
        Tick(10f, 3);
        Tick(10f, 5);
        // Type 5 is logged before 3 as it entered the collected counts first, and appears twice in
        // the order for its two increments.
        Assert.Contains("type 5: 2\n[PMod] type 3: 1\n[PMod] attach order: 5, 3, 5", Frame(KeyCode.F10));
    }
}
