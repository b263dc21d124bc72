// Stand-in for XboxCtrlrInput over the engine's input: A, B, X and Y are joystick buttons 0 to 3.
using UnityEngine;

public enum XboxButton { A, B, X, Y }

public static class XCI
{
	public static bool GetButtonDown(XboxButton button)
	{
		return Input.GetKeyDown(KeyCode.JoystickButton0 + (int)button);
	}
}
