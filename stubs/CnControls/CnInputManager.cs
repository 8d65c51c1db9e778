// Stand-in for the CnControls input manager: GetAxis reads the axis that the on-screen joystick
// sets; the host sets it with SetAxis.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }
}
