using UnityEngine;

/// <summary>
/// A GUI window: whether it shows, its last rect, and position and bounds as divisors of the
/// screen size.
/// </summary>
[System.Serializable]
public class windowRect
{
	public bool m_windowShow;
	public Rect m_window;
	public float m_window_PositionX;
	public float m_window_PositionY;
	public float m_window_BoundsX;
	public float m_window_BoundsY;
}
