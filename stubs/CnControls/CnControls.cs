// Stand-in for CN Controls: virtual input axes the host sets, a D-pad axis button, and the helper that turns on-screen input on and off.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // Set by the host (or a pressed DpadAxis); read as 0 while input is turned off.
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static float GetAxis(string axisName)
        {
            return DpadInputHelper.InputEnabled && axes.TryGetValue(axisName, out float value) ? value : 0f;
        }
    }

    public class DpadAxis : MonoBehaviour
    {
        public string AxisName = "Vertical";
        public float AxisMultiplier = 1f;

        public void Press()
        {
            CnInputManager.SetAxis(AxisName, AxisMultiplier);
        }

        public void Release()
        {
            CnInputManager.SetAxis(AxisName, 0);
        }
    }

    public static class DpadInputHelper
    {
        public static bool InputEnabled { get; private set; } = true;

        public static void ToggleControlInput(bool isEnabled)
        {
            InputEnabled = isEnabled;
        }
    }
}
