/// <summary>
/// Difficulty levels from Normal at zero; Count is three, the levels before it.
/// </summary>
public enum EGameDifficulty {
	Normal,
	Hard,
	NightMare,
	Count,
	ForceTo32Bytes = 0x7FFFFFFF
}
