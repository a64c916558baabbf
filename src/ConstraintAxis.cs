/// <summary>
/// Three axis values, X, Y and Z, numbered 0 to 2 by default.
/// </summary>
public enum ConstraintAxis {
	X,
	Y,
	Z
}
