// Stand-in for the Unity engine's Android bridge, used here only to show a native ad: an ad host that is
// not rebuilt. Each call prints the Java call it would make and returns nothing.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string m_className;
		public AndroidJavaObject(string className, params object[] args) { m_className = className; }
		public void Call(string methodName, params object[] args)
		{
			Engine.Out.WriteLine("AndroidJava " + m_className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
		public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
		public T GetStatic<T>(string fieldName)
		{
			Engine.Out.WriteLine("AndroidJava " + m_className + "." + fieldName);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_className + "." + fieldName);
			return default(T);
		}
		public override string ToString() { return m_className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
