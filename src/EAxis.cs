/// <summary>
/// Axis values AxisX, AxisY and AxisZ, numbered 0 to 2 in order.
/// </summary>
public enum EAxis {
	AxisX,
	AxisY,
	AxisZ
}
