/*
 * Applies camera bounds from modifier volumes. When this object enters a collider tagged
 * CameraTargetAttributesModifier that also has a CameraTargetAttributesModifier component, that
 * component's bounds go to the CameraTargetAttributes on this same GameObject. Leaving such a
 * collider calls ResetBounds. Awake must find the CameraTargetAttributes component before any
 * trigger event arrives.
 */
using UnityEngine;

[System.Serializable()]
public class CameraTargetAttributesTrigger : MonoBehaviour
{
	private CameraTargetAttributes m_cameraTargetAttributes = null;
	
	private CameraTargetAttributesModifier m_cameraTargetAttributesModifier = null;
	
	public virtual void Awake()
	{
		m_cameraTargetAttributes = GetComponent(typeof(CameraTargetAttributes)) as CameraTargetAttributes;
		// Awake only logs here and carries on, so the trigger methods rely on the component being
		// present.
		if (m_cameraTargetAttributes == null) {
			Debug.LogError("You can't put CameraTargetAttributsTrigger into a GameObject not having CameraTargetAttributs.");
		}
	}
	
	public virtual void OnTriggerEnter(Collider collision)
	{
		GameObject gameObject = collision.gameObject;
		var objectTag = gameObject.tag;
		// Both the tag and the component are required; a tagged object without the component is
		// ignored.
		if (objectTag == "CameraTargetAttributesModifier") {
			m_cameraTargetAttributesModifier = gameObject.GetComponent(typeof(CameraTargetAttributesModifier)) as CameraTargetAttributesModifier;
			if (m_cameraTargetAttributesModifier != null) {
				m_cameraTargetAttributes.SetBounds(m_cameraTargetAttributesModifier.GetBounds());
			}
			
		}
		
	}
	
	public virtual void OnTriggerExit(Collider collision)
	{
		GameObject gameObject = collision.gameObject;
		var objectTag = gameObject.tag;
		if (objectTag == "CameraTargetAttributesModifier") {
			m_cameraTargetAttributesModifier = gameObject.GetComponent(typeof(CameraTargetAttributesModifier)) as CameraTargetAttributesModifier;
			if (m_cameraTargetAttributesModifier != null) {
				// Exit calls ResetBounds regardless of any other modifier volume still overlapped,
				// so overlapping volumes do not stack.
				m_cameraTargetAttributes.ResetBounds();
			}
			
		}
		
	}
	
	public virtual void Main()
	{
	}
	
}
