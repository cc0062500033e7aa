using PMod;
using PMod.Gameplay;
using PMod.Save;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts afresh: the mod loaded, a new mission and no save file.
public abstract class GameTest
{
    /// <summary>
    /// These singletons outlive each test, so the constructor resets the state they hold.
    /// </summary>
    protected PModGameplay gameplay = PModGameplay.Instance;
    protected GlobalWork gWork = GlobalWork.Instance;

    protected GameTest()
    {
        PModLoader.Load();
        // The file is deleted before Load, so saveData starts from defaults rather than from an
        // earlier test's saves.
        File.Delete(XmlSaveFile.path);
        XmlSaveFile.Instance.Load();
        gWork.playArea = 0;
        // A run starts at 10 cm against a clear size of 20 cm.
        gWork.f32StartDiameter = gWork.katamariDiameter[0] = 10f;
        gWork.f32ClearDiameter = 20f;
        gWork.dicCollectedProps = new[] { new Dictionary<int, int>() };
        gameplay.infiniteRemainingTime = false;
    }

    protected void Tick(float diameter = 10f, int type = 0)
    {
        gWork.katamariDiameter[0] = diameter;
        // Each Tick collects one more prop of the given type.
        gWork.dicCollectedProps[0][type] = gWork.dicCollectedProps[0].GetValueOrDefault(type) + 1;
        gameplay.TickPhysics();
    }

    // A frame with these keys down, as the engine runs it; returns what was logged and drawn.
    protected static string Frame(params KeyCode[] keys)
    {
        TextWriter console = Console.Out, output = new StringWriter();
        // Console output is captured so the test can read the log and GUI text.
        Console.SetOut(output);
        Input.keysDown.UnionWith(keys);
        foreach (GameObject o in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            // Update runs before OnGUI, as in the engine, so a key's effect shows in the same
            // frame's drawing.
            o.SendMessage("Update");
            o.SendMessage("OnGUI");
        }
        // The keys are cleared so they count as down for this frame only.
        Input.keysDown.Clear();
        Console.SetOut(console);
        return output.ToString();
    }
}
