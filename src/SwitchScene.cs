using UnityEngine;
using System.Collections;

public class SwitchScene : MonoBehaviour 
{
	// Use this for initialization
	IEnumerator Start () 
	{
		// Start runs as a coroutine and simply ends after three seconds.
		yield return new WaitForSeconds(3);		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
