/// <summary>
/// Additional property kinds from Hp at zero; Count is seven, the kinds before it.
/// </summary>
public enum EPropertyAdditionalType {
	Hp,
	Attack,
	Defence,
	Stamina,
	CoolDownTime,
	DurationTime,
	Stun,
	Count,
	ForceTo32Bytes = 0x7FFFFFFF
}
