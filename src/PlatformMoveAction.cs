/*
 * Swings the object between targetA and targetB with a period of 1/speed seconds, starting at
 * targetA because the cosine weight begins at 1.
 */
using UnityEngine;

public class PlatformMoveAction :  MonoActionBase{
	public GameObject targetA;
	public GameObject targetB;
	public float speed = 0.1f;
	// Update is called once per frame
	void Update () 
	{
		var t = Mathf.Cos(Time.time*speed*2*Mathf.PI)*0.5f+0.5f;
		transform.position = targetA.transform.position*t + targetB.transform.position*(1-t);
	}
}
