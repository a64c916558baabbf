namespace CompilerGenerated
{
	using System;
	
	/// <summary>
	/// A callback that takes nothing and returns nothing; WindowFunctionAdaptor adapts it to
	/// GUI.WindowFunction.
	/// </summary>
	[Serializable()]
	public delegate void WindowCallback();
}
