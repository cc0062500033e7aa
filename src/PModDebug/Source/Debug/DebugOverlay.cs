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
}
