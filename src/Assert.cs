using UnityEngine;

/// <summary>
/// Debug checks. A plain class, built on first use like GameManager, so it is there before any
/// scene object wakes.
/// </summary>
public class Assert
{
	private static Assert m_instance;
	
	public static Assert Singleton()
	{
		if (m_instance == null)
			m_instance = new Assert();
		return m_instance;
	}
	
	/// <summary>
	/// Logs an error when obj is null. A destroyed Unity object counts as null as well; the call
	/// goes on either way.
	/// </summary>
	public virtual void AssertNullObject(object obj)
	{
		if (obj == null || (obj is UnityEngine.Object && (obj as UnityEngine.Object) == null))
			Debug.LogError("Assert failed: object is null.");
	}
}
