/// <summary>
/// Pickable kinds with None at zero; Count is four, the entries before it.
/// </summary>
public enum EPickableElementType {
	None,
	Money,
	HealthPot,
	Ring,
	Count,
	ForceTo32Bytes = 0x7FFFFFFF
}
