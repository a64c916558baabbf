/// <summary>
/// Property kinds from Hp at zero; here Stun precedes Stamina, so numbers differ from
/// EPropertyAdditionalType.
/// </summary>
public enum EPropertyType {
	Hp,
	Attack,
	Defence,
	Stun,
	Stamina,
	Skill,
	Count,
	ForceTo32Bytes = 0x7FFFFFFF
}
