using UnityEngine;

/// <summary>
/// Draws a line in OnGUI by stretching lineTex from one point to the other.
/// </summary>
public class GuiDrawLine
{
	// The texture the next lines are drawn with; callers set it before DrawLine.
	public static Texture2D lineTex;
	
	/// <summary>
	/// Draws from pointA to pointB in GUI coordinates, width pixels thick and centred on the line,
	/// tinted by color. GUI.color is restored afterwards; GUI.matrix too when the line is sloped.
	/// </summary>
	public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width)
	{
		// Without a texture a blank 1x1 one is made and kept.
		if (lineTex == null)
			lineTex = new Texture2D(1, 1);
		
		Color savedColor = GUI.color;
		GUI.color = color;
		
		float length = (pointB - pointA).magnitude;
		float angle = Mathf.Atan2(pointB.y - pointA.y, pointB.x - pointA.x) * Mathf.Rad2Deg;
		Rect rect = new Rect(pointA.x, pointA.y - width / 2, length, width);
		if (angle == 0) {
			GUI.DrawTexture(rect, lineTex);
		}
		else {
			Matrix4x4 savedMatrix = GUI.matrix;
			GUIUtility.RotateAroundPivot(angle, pointA);
			GUI.DrawTexture(rect, lineTex);
			GUI.matrix = savedMatrix;
		}
		
		GUI.color = savedColor;
	}
}
