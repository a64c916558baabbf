/// <summary>
/// Languages from English at zero; Count is three, the languages before it.
/// </summary>
public enum ELanguage {
	English,
	Japanese,
	Chinese,
	Count,
	ForceTo32Bytes = 0x7FFFFFFF
}
