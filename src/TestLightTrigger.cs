using UnityEngine;

public class TestLightTrigger : MonoBehaviour {
	public bool m_lightEnabled;
	// Use this for initialization
	void Awake()
	{
		// Starts as m_lightEnabled. Any collider staying in the trigger turns it on, and any exit
		// turns it off.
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
		bool flag = true;
		if(this.light!=null&&this.light.enabled==flag)
			this.light.enabled = false;
	}
}
