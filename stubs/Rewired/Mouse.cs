// Stand-in for Rewired's Mouse controller: its axes (0 = x, 1 = y, 2 = wheel) are state that the host sets.
using System.Collections.Generic;

namespace Rewired
{
    public sealed class Mouse
    {
        readonly Dictionary<int, float> axes = new Dictionary<int, float>();

        /// <summary>Host: sets a mouse axis by index (0 = x, 1 = y, 2 = wheel); it stays until set again.</summary>
        public void SetAxis(int index, float value) { axes[index] = value; }

        public float GetAxis(int index) { return axes.TryGetValue(index, out float v) ? v : 0f; }

        internal void Clear() { axes.Clear(); }
    }
}
