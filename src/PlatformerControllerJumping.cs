using UnityEngine;

/// <summary>
/// Jump settings and state of PlatformerController. The tunables are serialized; the state below
/// them is rebuilt at run time and not saved.
/// </summary>
[System.Serializable]
public class PlatformerControllerJumping
{
	public bool enabled = true;
	
	// Jump height in units for a short press, and the extra height while the button is held.
	public float height = 1.0f;
	public float extraHeight = 4.1f;
	
	// Least seconds between two jumps.
	[System.NonSerialized]
	public float repeatTime = 0.05f;
	
	// A press older than this many seconds no longer starts a jump.
	[System.NonSerialized]
	public float timeout = 0.15f;
	
	[System.NonSerialized]
	public bool jumping = false;
	
	[System.NonSerialized]
	public bool reachedApex = false;
	
	// Time of the last press; -10 means no press to use.
	[System.NonSerialized]
	public float lastButtonTime = -10.0f;
	
	// Time the last jump started, and the height it started from.
	[System.NonSerialized]
	public float lastTime = -1.0f;
	
	[System.NonSerialized]
	public float lastStartHeight = 0.0f;
}
