// Stand-in for the on-screen touch controls plug-in (CFInput): buttons pressed this frame, axes
// handed on to Input.
using System.Collections.Generic;
using UnityEngine;

public static class CFInput
{
	static readonly Dictionary<string, int> pressed = new Dictionary<string, int>();

	/// <summary>The host's touch on an on-screen button, seen in the next frame.</summary>
	public static void Press(string buttonName) => pressed[buttonName] = Time.frameCount + 1;

	public static bool GetButtonDown(string buttonName) => pressed.TryGetValue(buttonName, out var frame) && frame == Time.frameCount;

	public static float GetAxis(string axisName) => Input.GetAxis(axisName);
}
