// Replacement for the CnControls input asset: with no on-screen control touched, the asset reads
// Unity's Input, and so does this.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName)
        {
            return Input.GetAxis(axisName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return Input.GetButtonDown(buttonName);
        }
    }
}
