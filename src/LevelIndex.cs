/*
 * Holds a level name, which defaults to empty, together with an integer index.
 */
using UnityEngine;
[System.Serializable]
public class LevelIndex
{
	public string levelName = string.Empty;
	public int index;
}
