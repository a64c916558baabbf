using UnityEngine;

/// <summary>
/// An on-screen stick or button for the gamepad mode. It reads the first touch inside m_area
/// each frame: as a stick it gives four directions, as a button a press and a long press.
/// Flags hold until its next Update, so InputManager sees each one-frame flag exactly once.
/// </summary>
[System.Serializable()]
public class Joystick : MonoBehaviour
{
	// Screen area in pixels, origin bottom-left like touch positions.
	public Rect m_area;
	
	// True while no direction is pushed, also when no finger is on the area.
	public bool m_noInput = true;
	
	public bool m_left = false;
	
	public bool m_right = false;
	
	public bool m_up = false;
	
	public bool m_down = false;
	
	// Share of the half width or height the finger must be off the centre to push a direction.
	private const float DEAD_ZONE = 0.3f;
	
	// Seconds a finger must stay down for the long press.
	private const float LONG_PRESS_TIME = 1.5f;
	
	private bool m_fingerDown = false;
	
	private bool m_fingerJustDown = false;
	
	private bool m_fingerJustLongPressed = false;
	
	private float m_fingerDownTime = 0;
	
	public virtual void Update()
	{
		bool down = false;
		Vector2 position = Vector2.zero;
		// A lifted or cancelled finger no longer counts.
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				continue;
			if (m_area.Contains(touch.position)) {
				down = true;
				position = touch.position;
				break;
			}
		}
		
		m_fingerJustDown = down && !m_fingerDown;
		m_fingerDown = down;
		
		// Held time counts in game time, so a paused game does not charge the long press.
		float lastDownTime = m_fingerDownTime;
		if (!down || m_fingerJustDown)
			m_fingerDownTime = 0;
		else
			m_fingerDownTime += Time.deltaTime;
		m_fingerJustLongPressed = down && lastDownTime < LONG_PRESS_TIME && m_fingerDownTime >= LONG_PRESS_TIME;
		
		// Offset from the area's centre, -1 to 1 on each axis; up is +y.
		float x = 0;
		float y = 0;
		if (down) {
			x = (position.x - (m_area.x + m_area.width / 2)) / (m_area.width / 2);
			y = (position.y - (m_area.y + m_area.height / 2)) / (m_area.height / 2);
		}
		m_left = x < -DEAD_ZONE;
		m_right = x > DEAD_ZONE;
		m_up = y > DEAD_ZONE;
		m_down = y < -DEAD_ZONE;
		m_noInput = !(m_left || m_right || m_up || m_down);
	}
	
	/// <summary>
	/// True in the frame a finger lands on the area.
	/// </summary>
	public virtual bool IsFingerJustDown()
	{
		return m_fingerJustDown;
	}
	
	/// <summary>
	/// True once per press, in the frame the finger has been down for 1.5 seconds.
	/// </summary>
	public virtual bool IsFingerJustLastForSecond1Point5()
	{
		return m_fingerJustLongPressed;
	}
}
