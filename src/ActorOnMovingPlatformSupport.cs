using UnityEngine;

/// <summary>
/// Actor on moving platform support.
/// ActorOnMovingPlatformSupport class is used for how to deal with platform like wood stage.
/// </summary>
[System.Serializable]
public class ActorOnMovingPlatformSupport : MonoBehaviour
{
	// Update is called once per frame
	public virtual void Update ()
	{
		
	}
	
	/// <summary>
	/// hug the object.
	/// </summary>
	/// <param name='other'>
	/// the object class Collider.
	/// </param>
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "MovingPlatform")
		{
			(GetComponent(typeof(ActorPhysics)) as ActorPhysics).m_enableGravity = false;
		}
	}
	
	/// <summary>
	/// Raises the trigger exit event.
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
	public virtual void OnTriggerExit (Collider other)
	{
		if(other.gameObject.tag == "MovingPlatform")
		{
			(GetComponent(typeof(ActorPhysics)) as ActorPhysics).m_enableGravity = true;
		}
	}
	
	/// <summary>
	/// Main this instance.
	/// </summary>
	public virtual void Main()
	{

	}
}
