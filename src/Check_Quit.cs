using UnityEngine;

public class Check_Quit : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		// Keeps this object alive across scene loads.
		DontDestroyOnLoad(gameObject);
	}
}
