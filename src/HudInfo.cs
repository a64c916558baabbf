/*
 * Serializable data: a position, text lines, fonts, and a style index defaulting to -1.
 */
using UnityEngine;
[System.Serializable()]
public class HudInfo
{
	public int customStyleIndex = -1;
	public Vector2 position;
	public string[] text;
	public Font[] fonts;
}
