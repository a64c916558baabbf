using UnityEngine;

/// <summary>
/// Update has no body, so this component does no per-frame work.
/// </summary>
public class ActiveObjectAction : MonoBehaviour {
	
	
	
	// Update is called once per frame
	void Update () {
	}
}
