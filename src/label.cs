using UnityEngine;

/// <summary>
/// Layout and content of a GUI label. Position and bounds are divisors of the screen size, e.g.
/// m_label_PositionX 4 puts the label at Screen.width / 4.
/// </summary>
[System.Serializable]
public class label
{
	public bool m_label_show;
	public float m_label_PositionX;
	public float m_label_PositionY;
	public float m_label_BoundsX;
	public float m_label_BoundsY;
	public string m_label_String;
	public Texture m_label_Texture;
}
