namespace CompilerGenerated
{
	using System;
	
	[Serializable()]
	internal sealed class ai
	{
		
		protected ah callable;

		public ai(ah from)
		{
			this.callable = from;
		}

		/// <summary>
		/// Fits GUI.WindowFunction; the window id is dropped since the callback takes none.
		/// </summary>
		public void Invoke(int windowId)
		{
			this.callable.Invoke();
		}

		public static UnityEngine.GUI.WindowFunction Adapt(ah from)
		{
			return new UnityEngine.GUI.WindowFunction(new ai(from).Invoke);
		}
	}
}
