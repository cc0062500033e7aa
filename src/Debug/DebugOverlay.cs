using UnityEngine;
using Vector2 = UnityEngine.Vector2;

namespace PMod.Debug
{
    // Abstract class to pair a value with its label.
    internal abstract class OverlayValue
    {
        public string label;

        public abstract object GetValue();
    }

    // Class to just hold what values we want and where to display them.
    internal class OverlayConfig
    {
        public OverlayValue[] values;
        public Vector2 position;
    }

    // Draws the current value set each frame; F6 moves on to the next.
    class DebugOverlay : SingletonMonoBehaviour<DebugOverlay>
    {
        private const float lineHeight = 20f;

        private DebugValues debugValues = DebugValues.Instance;
        private int configIndex = 0;

        /// <summary>
        /// Wraps back to 0 after the last set, so with two sets it goes 0, 1, 0. configs must hold
        /// at least one set, or the modulo divides by zero.
        /// </summary>
        public void AdvanceValueSet() { configIndex = (configIndex + 1) % debugValues.configs.Length; }

        private void OnGUI()
        {
            OverlayConfig config = debugValues.configs[configIndex];
            for (int i = 0; i < config.values.Length; i++)
            {
                OverlayValue v = config.values[i];
                // Each value gets its own 20-pixel row. For the first set, the three rows sit at y
                // = 10, 30 and 50.
                Rect rect = new Rect(config.position.x, config.position.y + i * lineHeight, 300f, lineHeight);
                GUI.Label(rect, $"{v.label}: {v.GetValue()}");
            }
        }
    }
}
