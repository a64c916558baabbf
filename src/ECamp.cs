/// <summary>
/// Two camps: Savage has the value zero and Orc has the value one.
/// </summary>
public enum ECamp {
	Savage,
	Orc
}
