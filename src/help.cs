using UnityEngine;

/// <summary>
/// The hit-combo indicator, the main hero's hit count on a point: InGameHud opens it while a combo
/// shows, pulses it for each new combo count and closes and resets it when the combo text fades.
/// </summary>
[System.Serializable]
public class help : MonoBehaviour
{
	#region Singleton
	[System.NonSerialized]
	static private help m_instance = null;
	
	/// <summary>
	/// The first instance to wake wins. Singleton returns null before any Awake has run.
	/// </summary>
	public virtual void Awake()
	{
		if (null == m_instance)
			m_instance = this;
	}
	
	static public help Singleton()
	{
		return m_instance;
	}
	#endregion
	
	public Texture m_pointTexture;
	
	// GUI rect at normal size; a pulse scales it about its centre.
	public Rect m_pointRect;
	
	// A pulse grows the point by up to half its size over 21 calls and shrinks it over the next
	// 21, the length of InGameHud's 42-frame point animation.
	private const float PULSE_SIZE = 0.5f;
	private const float PULSE_HALF_CALLS = 21;
	
	private bool m_show = false;
	
	private int m_pulseCount = 0;
	
	private float m_scale = 1;
	
	public virtual void OpenThePoint()
	{
		m_show = true;
	}
	
	/// <summary>
	/// One step of the pulse, called once per frame while it runs.
	/// </summary>
	public virtual void ChangeThePoint()
	{
		m_pulseCount++;
		m_scale = 1 + PULSE_SIZE * Mathf.PingPong(m_pulseCount / PULSE_HALF_CALLS, 1);
	}
	
	public virtual void CloseThePoint()
	{
		m_show = false;
	}
	
	/// <summary>
	/// Back to normal size with the pulse restarted.
	/// </summary>
	public virtual void ResetThePoint()
	{
		m_pulseCount = 0;
		m_scale = 1;
	}
	
	public virtual void OnGUI()
	{
		if (!m_show || m_pointTexture == null)
			return;
		float width = m_pointRect.width * m_scale;
		float height = m_pointRect.height * m_scale;
		Rect rect = new Rect(m_pointRect.x - (width - m_pointRect.width) / 2, m_pointRect.y - (height - m_pointRect.height) / 2, width, height);
		GUI.DrawTexture(rect, m_pointTexture);
		GUI.Label(rect, ControllableActor.Singleton().GetHitsCombo().ToString());
	}
}
