using UnityEngine;

/// <summary>
/// Layout, captions and style of a GUI button. Position and bounds are divisors of the screen
/// size; m_button_String holds one caption per language.
/// </summary>
[System.Serializable]
public class button
{
	public float m_button_PositionX;
	public float m_button_PositionY;
	public float m_button_BoundsX;
	public float m_button_BoundsY;
	public string[] m_button_String;
	public GUIStyle m_button_Style;
}
