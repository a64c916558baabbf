/*
 * Keeps its object across scene loads and logs the string passed to either axis receiver.
 */
using UnityEngine;

public class Check_Motion_Input : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void ReceiveAxis_X(string pSender)
	{
		Debug.Log(pSender);
	}
	
	void ReceiveAxis_Y(string pSender)
	{
		Debug.Log(pSender);
	}

}
