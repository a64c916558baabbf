/*
 * Holds a single serializable screen position for a page element.
 */
using UnityEngine;

[System.Serializable]
public class PageInfo {
	public Vector2		position;
}
