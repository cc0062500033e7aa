/*
 * Tests that options come from the XML file and that runs are written back to it. Run plays one
 * attempt at the given diameters, exits fast and reloads the file, so assertions see what reached
 * disk.
 */
using PMod.Save;
using PMod.Score;
using System.IO;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveTests : GameTest
{
    private SaveData saveData => XmlSaveFile.Instance.saveData;

    private int PbFrames() { return ((TimeScore)saveData.personalBests[0].score).igtFrames; }

    private void Run(params float[] diameters)
    {
        gameplay.StartPhysics();
        foreach (float d in diameters) { Tick(d); }
        gameplay.FastGameplayExit();
        XmlSaveFile.Instance.Load();
    }

    [Fact]
    public void OptionsFromSaveFile()
    {
        // Left-out elements keep their defaults; bgm 2 is the third BGM_M value.
        File.WriteAllText(XmlSaveFile.path, "<SaveData><modOptions><timerFormat>SS</timerFormat><spawnCousins>false</spawnCousins><bgm>2</bgm></modOptions></SaveData>");
        XmlSaveFile.Instance.Load();
        Assert.True(gameplay.ShouldAnimate60SecondCountdown());
        Assert.False(gameplay.ShouldShowTimer(DefineEnum.GAMEINFO_MIS.ETERNAL1));
        Assert.False(gameplay.ShouldSpawnCousins());
        Assert.Equal(DefineEnum.BGM_M.MAS_GOOD_LIFE, gameplay.CurrentBgmIndex());
        saveData.modOptions.bgm = -1;
        Assert.Null(gameplay.CurrentBgmIndex());
        saveData.modOptions.bgm = -2;
        Assert.NotNull(gameplay.CurrentBgmIndex());
    }

    [Fact]
    public void FastExitRecordsPersonalBests()
    {
        // Diameter 10 stays under the clear 20: no personal best, and the exit goes to the main
        // menu.
        Run(10f);
        Assert.Equal("UI_MainMenu", SceneManager.loadedScene);
        Assert.Empty(saveData.personalBests);
        Run(10f, 20f);
        Assert.Equal("UI_GameBreak", SceneManager.loadedScene);
        Assert.Equal(2, PbFrames());
        Run(20f);
        // Reaching 20 on the first tick gives 1 frame, which beats 2 and replaces it.
        Assert.Equal(1, PbFrames());
        Assert.Equal(2, ((TimeScore)gameplay.OverwrittenPBScore()).igtFrames);
    }

    [Fact]
    public void StopPhysicsAddsCountsToTotals()
    {
        gWork.dicCollectedProps[0][5] = 2;
        gameplay.StopPhysics();
        // Called twice, the same count of 2 is added twice, giving 4.
        gameplay.StopPhysics();
        XmlSaveFile.Instance.Load();
        Assert.Equal(4, saveData.objectCounts.Find(c => c.type == 5).count);
    }
}
