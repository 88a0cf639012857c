// Stand-in for CnControls (the on-screen joystick and buttons asset): CnInputManager only. The
// on-screen stick is not rebuilt; the stand-in UnityEngine.Input, fed by the host, is the stick.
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
