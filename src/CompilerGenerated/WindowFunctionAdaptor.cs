/*
 * Adapts a parameterless WindowCallback into Unity's GUI.WindowFunction, whose signature takes a
 * window id.
 */
namespace CompilerGenerated
{
	using System;
	
	[Serializable()]
	internal sealed class WindowFunctionAdaptor
	{
		
		protected WindowCallback callable;

		public WindowFunctionAdaptor(WindowCallback from)
		{
			this.callable = from;
		}

		/// <summary>
		/// Matches the WindowFunction signature; the window id is discarded.
		/// </summary>
		public void Invoke(int windowId)
		{
			this.callable.Invoke();
		}

		public static UnityEngine.GUI.WindowFunction Adapt(WindowCallback from)
		{
			return new UnityEngine.GUI.WindowFunction(new WindowFunctionAdaptor(from).Invoke);
		}
	}
}
