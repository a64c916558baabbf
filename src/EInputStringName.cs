/// <summary>
/// Input names numbered implicitly, from JoystickX at zero through HealthPot at eleven.
/// </summary>
public enum EInputStringName {
	JoystickX,
	JoystickY,
	Fire1,
	Fire2,
	Fire3,
	Jump,
	Back,
	Next,
	Pause,
	Skill1,
	Skill2,
	HealthPot
}
