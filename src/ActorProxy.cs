using UnityEngine;
/// <summary>
/// 一部分actor child碰撞体会以actor代理
/// </summary>
[System.Serializable]
public class ActorProxy : MonoBehaviour
{		
	public GameObject m_actor;
	/// <summary>
	/// Gets the actor object.
	/// </summary>
	/// <returns>
	/// The actor object.
	/// </returns>
	public virtual GameObject GetActorObject ()
	{
		// A null result is logged but still returned, so callers receive null.
		if(m_actor == null)
			Debug.LogError("Notice, you forget to set the actor in actor proxy.");
		return m_actor;
	}
	/// <summary>
	/// Main this instance.
	/// </summary>
	public virtual void Main()
	{

	}
}
