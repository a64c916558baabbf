/// <summary>
/// Easing modes, with None at zero, then In, Out and InOut in order.
/// </summary>
public enum EaseType {
	None,
	In,
	Out,
	InOut
}
