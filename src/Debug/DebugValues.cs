/*
 * Describes the overlay pages: each OverlayConfig has a screen position and a list of labelled
 * values, and each GameplayValue reads PModGameplay.Instance through its delegate every time
 * GetValue is called.
 */
using PMod.Gameplay;
using UnityEngine;

namespace PMod.Debug
{
    // The overlay's value sets.
    class DebugValues : SingletonMonoBehaviour<DebugValues>
    {
        private class GameplayValue : OverlayValue
        {
            private System.Func<PModGameplay, object> read;

            public GameplayValue(string label, System.Func<PModGameplay, object> read) { this.label = label; this.read = read; }

            /// <summary>
            /// The reader runs on every call, so the value is live rather than captured when the
            /// config is built.
            /// </summary>
            public override object GetValue() { return read(PModGameplay.Instance); }
        }

        /// <summary>
        /// HotkeyTests show a keyless frame drawing the first page and F6 stepping through the
        /// pages, wrapping after the last.
        /// </summary>
        public OverlayConfig[] configs =
        {
            new OverlayConfig() { position = new Vector2(10f, 10f), values = new OverlayValue[]
            {
                new GameplayValue("diameter", g => g.CurrentDiameterCm()),
                new GameplayValue("velocity", g => g.CurrentObservedVelocity()),
                new GameplayValue("timer", g => g.TimerText()),
            } },
            new OverlayConfig() { position = new Vector2(10f, 100f), values = new OverlayValue[]
            {
                new GameplayValue("objects", g => g.AttachedObjectCount()),
                new GameplayValue("types", g => g.AttachedObjectTypeCount()),
                new GameplayValue("theme", g => $"{g.AttachedThemeObjectCount()}/{g.ThemeObjectGoal()}"),
            } },
        };
    }
}
