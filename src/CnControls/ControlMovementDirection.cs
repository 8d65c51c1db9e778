using System;

namespace CnControls
{
	/// <summary>
	/// Defines how joystick will be moved.
	/// If Horizontal is selected, then joystick can be moved horizontally.
	/// If Vertical is selected, then joystick can be moved vertically.
	/// If Both is selected, then joystick can be moved both horizontally and vertically.
	/// </summary>
	[Flags]
	public enum ControlMovementDirection
	{
		Horizontal = 1,
		Vertical = 2,
		/// <summary>
		/// Both is 3, so a bitwise test for Horizontal or for Vertical succeeds on it.
		/// </summary>
		Both = Horizontal | Vertical
	}
}
