using UnityEngine;

/// <summary>
/// Sits on the AD page's object and shows its ad windows while the game is paused: InGameHud
/// opens them on pause and closes them on every way back out.
/// </summary>
[System.Serializable]
public class adverstment : MonoBehaviour
{
	#region Singleton
	[System.NonSerialized]
	static private adverstment m_instance = null;
	
	/// <summary>
	/// The first instance to wake wins. Singleton returns null before any Awake has run.
	/// </summary>
	public virtual void Awake()
	{
		if (null == m_instance)
			m_instance = this;
		m_ad = GetComponent(typeof(AD)) as AD;
	}
	
	static public adverstment Singleton()
	{
		return m_instance;
	}
	#endregion
	
	private AD m_ad = null;
	
	/// <summary>
	/// Shows both AD windows, the logo window and the yanshi window.
	/// </summary>
	public virtual void Control_AdWindow()
	{
		if (m_ad == null)
			return;
		m_ad.windowShow = true;
		m_ad.yanshiWindow.m_windowShow = true;
	}
	
	public virtual void Close_AdWindow()
	{
		if (m_ad == null)
			return;
		m_ad.windowShow = false;
		m_ad.yanshiWindow.m_windowShow = false;
	}
}
