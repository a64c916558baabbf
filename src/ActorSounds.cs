/// <summary>
/// Indices into the hero's m_audioClipList, in clip order; values are implicit, 0 to 3.
/// </summary>
public enum ActorSounds
{
	CancelUse,
	Hurt,
	JumpDown,
	Death
}
