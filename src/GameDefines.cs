/// <summary>
/// Game-wide constants.
/// </summary>
public class GameDefines
{
	/// <summary>
	/// Who controls a player slot; GameManager starts every slot on JOYSTICK_PLAYER (0).
	/// </summary>
	public enum JOYSTICK_ID
	{
		JOYSTICK_PLAYER
	}
}
