/*
 * Carries actors that stand on a moving platform. Trigger enter records each non-trigger collider
 * that has ActorPhysics, keyed by its transform, together with a vertical offset taken from its
 * CharacterController; trigger exit forgets it. Each LateUpdate sets every rider that is not
 * rising to the platform's height plus that offset, then adds the platform's horizontal movement
 * since the previous frame.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PlatformSupportData
{
	public ActorPhysics actorPhysics;
	public CharacterController ctrl;
	public Transform t;
	public float yOffset;
	public PlatformSupportData(ActorPhysics actorPhysics , CharacterController ctrl , Transform t , float yOffset) 
	{
		this.actorPhysics = actorPhysics;
		this.ctrl = ctrl;
		this.t = t;
		this.yOffset = yOffset;
	}
}

public class PlatformSupportAction : MonoBehaviour {
	public float verticalOffset = 0.25f;
	private Hashtable onPlatform = new Hashtable();
	private Vector3 lastPos = Vector3.zero;
	void OnTriggerEnter(Collider other){
		// Duplicates, trigger colliders and the platform's own collider are ignored.
		if(	onPlatform.ContainsKey(other.transform) || other.isTrigger ||  other.gameObject == gameObject )
			return;		
		var actorPhysics = other.GetComponent(typeof(ActorPhysics))  as ActorPhysics;
		var ctrl = other.GetComponent(typeof(CharacterController)) as CharacterController;
				
		if( actorPhysics == null)
			return;			

		Transform t = other.transform;
		// Example: height 2, center.y 0 and verticalOffset 0.25 give a yOffset of 1.25.
		float yOffset = ctrl.height / 2.0f - ctrl.center.y + verticalOffset;
		var itemData = new PlatformSupportData( actorPhysics , ctrl , t , yOffset );
		
		onPlatform.Add( other.transform , itemData );
	}
	void OnTriggerExit(Collider other){
		if(onPlatform.ContainsKey(other.transform))
			onPlatform.Remove(other.transform);
	}
	void Start() 
	{
		lastPos = transform.position;
	}
	
	void Update() 
	{
		foreach(DictionaryEntry e in onPlatform)
		{
			PlatformSupportData item = e.Value as PlatformSupportData;
			
			if(item.t == null || !item.t.gameObject.active)
			{
				// Removing ends the enumeration, so the loop breaks. At most one destroyed or inactive
				// rider is dropped per frame.
				onPlatform.Remove(item.t);
				break;
			}
		}
	}
	void LateUpdate() 
	{
		// Get platform velocity
		Vector3 pos = transform.position;
		Vector3 delta = pos-lastPos;
		// Vertical platform motion is dropped here, because a rider's y is set absolutely from the
		// platform's position below.
		delta.y = 0;
		lastPos = pos;
		
		foreach(DictionaryEntry e in onPlatform)
		{
			PlatformSupportData item = e.Value as PlatformSupportData;
			// Riders with upward speed are left alone so they can leave the platform.
			if(item.actorPhysics.GetSpeedY()<=0)
			{
				Vector3 newPos = item.t.position;
				newPos.y = pos.y + item.yOffset;
				// Apply platform movement
				newPos += delta;
				item.t.position = newPos;
			}
		}
	}
}
