namespace CompilerGenerated
{
	using System;
	
	/// <summary>
	/// A callback that takes nothing and returns nothing; ai adapts it to GUI.WindowFunction.
	/// </summary>
	[Serializable()]
	public delegate void ah();
}
