/// <summary>
/// Buff kinds after Invalid at zero; Count equals the entries before it.
/// </summary>
public enum EBuffType {
	Invalid,
	BattleFury,
	Stun,
	Count,
	ForceTo32Bytes = 0x7FFFFFFF
}
