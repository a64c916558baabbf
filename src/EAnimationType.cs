/// <summary>
/// Animation kinds from Invalid at zero; Count equals the entries before it, and ForceTo32Bytes is
/// int.MaxValue.
/// </summary>
public enum EAnimationType {
	Invalid,
	Idle,
	Walk,
	Run,
	Jump,
	HeavyJump,
	Hurt,
	Fall,
	FallDown,
	Attack1,
	Attack2,
	Attack3,
	HeavyAttack,
	ShoulderAttack,
	JumpAttack,
	BattleCry,
	Rage,
	BladeRush,
	WhrilWind,
	EarthQuake,
	Climb,
	Push,
	GetUp,
	JumpBegin,
	JumpLand,
	Death,
	Stun,
	Attack1_Back,
	Spawn,
	Attack2_Back,
	WhrilWind_Begin,
	WhrilWind_Back,
	Count,
	ForceTo32Bytes = 0x7FFFFFFF
}
