using UnityEngine;

public class TestCollider : MonoBehaviour {
	// Update is called once per frame
	void Update () {
	
	}

	
	void OnTriggerEnter(Collider collision)
	{
		Debug.Log("###Enemy have been hitted(Trigger)");
	}
	
	/// <summary>
	/// Needs non-trigger colliders and a Rigidbody on one side. Triggers report through
	/// OnTriggerEnter instead.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log("###Enemy have been hitted(Collider)");
	}

}
