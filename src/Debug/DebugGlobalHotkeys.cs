/*
 * Debug hotkeys: each frame the class checks a fixed table of function keys and runs the bound
 * handler for any key pressed that frame. F2 through F8 act according to the current debug mode.
 * In the move modes they nudge a shared transform, a pair of dimensions or a pair of coordinates,
 * and in CHEATS mode they trigger dumps, logging and game-state changes. F10 always dumps object
 * data. The mode and the per-mode values are fields kept on this instance between presses.
 */
using PMod.Overworld;
using PMod.Save;
using System.Collections.Generic;
using UnityEngine;

namespace PMod.Debug
{
    /* 
    This class sets up hotkeys within the application.
    */
    class DebugGlobalHotkeys : SingletonMonoBehaviour<DebugGlobalHotkeys>
    {
        private DebugValues debugValues = DebugValues.Instance;
        private DebugOverlay debugOverlay = DebugOverlay.Instance;

        // mod singletons
        private XmlSaveFile saveFile = XmlSaveFile.Instance;
        private PModOverworld overworld = PModOverworld.Instance;

        private PlacementDumper placementDumper = PlacementDumper.Instance;
        private ObjectDataDumper objectDataDumper = ObjectDataDumper.Instance;

        /// <summary>
        /// Maps each key to its handler; Update walks this table, so adding an entry here is enough
        /// to bind a new key.
        /// </summary>
        public Dictionary<KeyCode, System.Action> hotkeyHandlers;

        public DebugGlobalHotkeys()
        {
            hotkeyHandlers = new Dictionary<KeyCode, System.Action>()
            {
                { KeyCode.F2, DebugOnF2 },
                { KeyCode.F3, DebugOnF3 },
                { KeyCode.F4, DebugOnF4 },
                { KeyCode.F5, DebugOnF5 },
                { KeyCode.F6, DebugOnF6 },
                { KeyCode.F7, DebugOnF7 },
                { KeyCode.F8, DebugOnF8 },
                { KeyCode.F10, DebugOnF10 },
            };
        }

        // Called by the engine every frame.
        private void Update()
        {
            // GetKeyDown is true only on the frame the key goes down, so holding a key fires its
            // handler once per press.
            foreach (var pair in hotkeyHandlers) { if (Input.GetKeyDown(pair.Key)) { pair.Value(); } }
        }

        public static Transform movedTransform { get; set;}

        // Debug Utilities ==============================================================

        private void MoveTransform(float x, float y, float z)
        {
            // Translate with three floats moves in the transform's local space, so with dist 10 an
            // F2 press moves 10 units along its own x axis.
            movedTransform.Translate(x, y, z);
            DebugUtil.DebugLog("new transform position: " + movedTransform.position);
        }

        // Debug global modes ==============================================================

        private enum DEBUG_MODE { MOVE_TRANSFORM, MOVE_DIMS, MOVE_COORDS, CHEATS };

        /// <summary>
        /// Selects which branch F2 through F8 take; it starts in CHEATS.
        /// </summary>
        private DEBUG_MODE mode = DEBUG_MODE.CHEATS;

        // MoveTransform() state
        private int dist = 10;

        // MoveDims() state
        private int h = 20;
        /// <summary>
        /// Adjusted one unit per press by F2 to F5 in MOVE_DIMS mode and logged after each change.
        /// </summary>
        private int w = 20;

        // MoveCoords() state
        private float x = 0.8f;
        private float y = 0.6f;
        /// <summary>
        /// Scales each coordinate step, so one F2 press in MOVE_COORDS takes x from 0.8 to 0.81.
        /// </summary>
        private float coordDelta = 0.01f;

        private void UpdateDims(int dh, int dw)
        {
            // Example: F4 in MOVE_DIMS passes (0, 1), leaving h at 20 and raising w to 21.
            this.h += dh;
            this.w += dw;
            DebugUtil.DebugLog($"new dims: {h}, {w}");
        }

        private void UpdateCoords(float dx, float dy)
        {
            // The step is a multiple of coordDelta rather than a whole unit, which keeps the
            // coordinates fine-grained.
            this.x += dx * this.coordDelta;
            this.y += dy * this.coordDelta;
            DebugUtil.DebugLog($"new coords: x={x}, y={y}");
        }

        // Debug bindings ==============================================================

        // Move/Dims/Coords ? incrementXPos : X++ :: Cheats ? reset game time
        private void DebugOnF2()
        {
            // In MOVE_TRANSFORM this moves by +dist on x; since F7 and F8 can lower dist below
            // zero, a negative dist reverses the direction.
            switch (mode)
            {
                case DEBUG_MODE.MOVE_TRANSFORM: MoveTransform(dist, 0f, 0f); break;
                case DEBUG_MODE.MOVE_DIMS: UpdateDims(1, 0); break;
                case DEBUG_MODE.MOVE_COORDS: UpdateCoords(1, 0); break;
                case DEBUG_MODE.CHEATS: GlobalManager.Instance.gYm_GameSetTime(0); break;
            }
        }

        // Move/Dims/Coords ? incrementXNeg : X-- :: Cheats ? dump mission props
        private void DebugOnF3()
        {
            switch (mode)
            {
                case DEBUG_MODE.MOVE_TRANSFORM: MoveTransform(-dist, 0f, 0f); break;
                case DEBUG_MODE.MOVE_DIMS: UpdateDims(-1, 0); break;
                case DEBUG_MODE.MOVE_COORDS: UpdateCoords(-1, 0); break;
                case DEBUG_MODE.CHEATS: PropDumper.DumpMissionProps(); break;
            }
        }

        // Move/Dims/Coords ? incrementYPos : Y++ :: Cheats ? log game object names
        private void DebugOnF4()
        {
            switch (mode)
            {
                case DEBUG_MODE.MOVE_TRANSFORM: MoveTransform(0f, dist, 0f); break;
                case DEBUG_MODE.MOVE_DIMS: UpdateDims(0, 1); break;
                case DEBUG_MODE.MOVE_COORDS: UpdateCoords(0, 1); break;
                case DEBUG_MODE.CHEATS: DebugUtil.LogAllGameObjectNames(); break;
            }
        }

        // Move/Dims/Coords ? incrementYNeg : Y-- :: Cheats ? move katamari to origin
        private void DebugOnF5()
        {
            switch (mode)
            {
                case DEBUG_MODE.MOVE_TRANSFORM: MoveTransform(0f, -dist, 0f); break;
                case DEBUG_MODE.MOVE_DIMS: UpdateDims(0, -1); break;
                case DEBUG_MODE.MOVE_COORDS: UpdateCoords(0, -1); break;
                case DEBUG_MODE.CHEATS: SimulationNativeMethods.SetKatamariTranslation(0, 0f, 0f, 0f); break;
            }
        }

        // Move ? distIncrement++ :: Dims/Coords ? NA :: Cheats ? advance overlay value set
        private void DebugOnF6()
        {
            switch (mode)
            {
                // Raises the step that F2 to F5 use in MOVE_TRANSFORM; it has no upper bound.
                case DEBUG_MODE.MOVE_TRANSFORM: dist++; break;
                // AdvanceValueSet cycles through the overlay configs by modulo, so after the last
                // set it wraps back to the first.
                case DEBUG_MODE.CHEATS: debugOverlay.AdvanceValueSet(); break;
            }
        }

        // Move ? distIncrement-- :: Dims/Coords ? NA :: Cheats ? log placement data
        private void DebugOnF7()
        {
            switch (mode)
            {
                case DEBUG_MODE.MOVE_TRANSFORM: dist--; break;
                case DEBUG_MODE.CHEATS: placementDumper.LogPlacementData(); break;
            }
        }

        // Move ? distIncrement-- :: Dims/Coords/Cheats ? NA
        private void DebugOnF8()
        {
            switch (mode)
            {
                case DEBUG_MODE.MOVE_TRANSFORM: dist--; break;
                case DEBUG_MODE.CHEATS: break;
            }
        }

        public void DebugOnF10()
        {
            // Runs in every mode, because this handler has no mode switch.
            objectDataDumper.Dump();
        }
    }
}
