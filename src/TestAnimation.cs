using UnityEngine;

public class TestAnimation : MonoBehaviour {

	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Logs the float it is given on each call.
	/// </summary>
	void PrintFloat(float theValue)
	{ 
		Debug.Log("PrintFloat is called with a value of " + theValue); 
	}
}
