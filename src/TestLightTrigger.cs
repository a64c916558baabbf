/*
 * Sets the attached light's starting state from m_lightEnabled, turns it on while anything stays
 * in the trigger and turns it off on exit; nothing happens if there is no light.
 */
using UnityEngine;

public class TestLightTrigger : MonoBehaviour {
	public bool m_lightEnabled;
	// Use this for initialization
	void Awake()
	{
		if(this.light!=null)
			this.light.enabled = m_lightEnabled;
	}
	
	void OnTriggerStay(Collider collision)
	{
		if(this.light!=null&&this.light.enabled==false)
			this.light.enabled = true;
	}
	
	void OnTriggerExit(Collider collision)
	{
		if(this.light!=null&&this.light.enabled==true)
			this.light.enabled = false;
	}
}
