// Plays the game's part: loads PMod, plays a mission tick by tick and presses the hotkeys.
using PMod;
using PMod.Gameplay;
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
    static void Main()
    {
        // Must run before anything else: it creates the mod's GameObjects, which the hotkey loop
        // below reaches through FindObjectsOfType.
        PModLoader.Load();
        GlobalWork gWork = GlobalWork.Instance;
        // Start 10 and clear 20; the loop sets the diameter to 19, 20, 21, 22, so from tick 2 it
        // is at or above the clear value.
        gWork.f32StartDiameter = gWork.katamariDiameter[0] = 10f;
        gWork.f32ClearDiameter = 20f;
        gWork.dicCollectedProps = new[] { new Dictionary<int, int>() };
        foreach (int type in new[] { 3, 7 })
        {
            Prop prop = new GameObject("Prop" + type).AddComponent<Prop>();
            prop.u16MonoNameIdx = type;
            prop.transform.Translate(type, 0f, 1f);
            gWork.listProp.Add(prop);
        }

        PModGameplay gameplay = PModGameplay.Instance;
        gameplay.InjectSpawnState();
        Console.WriteLine($"Injected: area {gWork.playArea}, position {SimulationNativeMethods.translation[0]}");
        gameplay.StartPhysics();
        for (int tick = 1; tick <= 4; tick++)
        {
            SimulationNativeMethods.SetKatamariTranslation(0, tick, 0f, 0f);
            gWork.katamariDiameter[0] = 18f + tick;
            // Odd ticks pick listProp[1] (type 7) and even ticks listProp[0] (type 3); tick / 2 +
            // 1 gives 1, 2, 2, 3, so type 7 reaches 1 then 2 and type 3 reaches 2 then 3.
            int type = gWork.listProp[tick % 2].u16MonoNameIdx;
            gWork.dicCollectedProps[0][type] = tick / 2 + 1;
            gameplay.TickPhysics();
            Console.WriteLine($"Tick {tick}: timer {gameplay.TimerText()}, completed {gameplay.CurrentRunState().completed}");
        }

        // A non-zero time, so the reset by F2 shows in the last line.
        GlobalManager.Instance.gYm_GameSetTime(300);
        foreach (KeyCode key in new[] { KeyCode.F2, KeyCode.F3, KeyCode.F4, KeyCode.F5, KeyCode.F6, KeyCode.F7, KeyCode.F10 })
        {
            Console.WriteLine($"== {key}");
            Input.keysDown.Add(key);
            // Each key is down for one frame, with Update and then OnGUI sent to every GameObject.
            foreach (GameObject o in UnityEngine.Object.FindObjectsOfType<GameObject>()) { o.SendMessage("Update"); o.SendMessage("OnGUI"); }
            Input.keysDown.Clear();
        }
        Console.WriteLine($"Game time: {GlobalManager.Instance.gameTime}, katamari at {SimulationNativeMethods.translation[0]}");

        gameplay.StopPhysics();
        gameplay.FastGameplayExit();
    }
}
