/*
 * Forwards each collision enter and stay event to the callable in m_func, passing the Collision as
 * its only argument. On Start it can attach itself to a bone.
 */
using UnityEngine;

[System.Serializable()]
public class ActorAttackTrigger : MonoBehaviour
{
	public Boo.Lang.ICallable m_func;
	
	public GameObject m_attachedBone = null;
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		if (m_func != null) {
			m_func.Call(new object[] { collision });
		}
		
	}
	
	public virtual void OnCollisionStay(Collision collision)
	{
		if (m_func != null) {
			m_func.Call(new object[] { collision });
		}
		
	}
	
	public virtual void Start()
	{
		// Zero local position and identity rotation make the object sit exactly on the bone and
		// follow it from then on.
		if (m_attachedBone != null) {
			transform.parent = m_attachedBone.transform;
			transform.localPosition = new Vector3(0, 0, 0);
			transform.localRotation = Quaternion.identity;
		}
		
	}
	
	public virtual void Main()
	{
	}
	
}
