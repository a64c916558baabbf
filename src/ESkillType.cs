/// <summary>
/// Skill kinds after Invalid at zero; Count is eleven, the entries before it.
/// </summary>
public enum ESkillType {
	Invalid,
	Melee,
	HeavyAttack,
	ShoulderAttack,
	JumpAttack,
	BattleCry,
	BattleFury,
	BladeRush,
	WhrilWind,
	EarthQuake,
	Jump,
	Count,
	ForceTo32Bytes = 0x7FFFFFFF
}
