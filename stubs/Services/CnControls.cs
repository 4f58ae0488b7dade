// Stand-in for CnControls, the on-screen joystick library: its input manager reads the engine
// stand-in's Input, which the host sets.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
        public static bool GetButtonDown(string buttonName) { return Input.GetButtonDown(buttonName); }
    }
}
