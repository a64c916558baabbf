/// <summary>
/// State values from Idle at zero; Count equals the states before it.
/// </summary>
public enum EFsmState {
	Idle,
	Walk,
	Run,
	Jump,
	Fall,
	Attack,
	Climb,
	Push,
	SpecialAttack,
	Hurt,
	Death,
	Patrol,
	MoveToTarget,
	FallDown,
	FallLand,
	GetUp,
	Stun,
	Prepare,
	MoveAway,
	Spawn,
	OtherControlled,
	Ceiling,
	Count,
	ForceTo32Bytes = 0x7FFFFFFF
}
