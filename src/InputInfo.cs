/*
 * Serializable record of one input: its type, touch count, start points and end points.
 */
using UnityEngine;

[System.Serializable]
public class InputInfo
{
    public int m_inputType;
    public int m_touchCount;
    public Vector2[] m_startPoints;
    public Vector2[] m_endPoints;
}
