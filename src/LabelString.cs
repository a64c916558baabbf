/*
 * Holds dialogue lines, serialized so it appears in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class LabelString{
	
	public string[] m_dialogue;
}
