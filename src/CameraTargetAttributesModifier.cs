/*
 * Holds camera data set in the inspector (an offset, width and height modify flags, and a bounds
 * rectangle) and exposes it through read-only getters.
 */
using UnityEngine;

using System;
[System.Serializable()]
public class CameraTargetAttributesModifier : MonoBehaviour
{
	public Vector2 m_offset;
	
	public bool m_widthModify = true;
	
	public bool m_heightModify = false;
	
	public Rect m_bounds;
	
	public virtual Vector2 GetOffset()
	{
		return m_offset;
	}
	
	public virtual bool IsEnableWidthModify()
	{
		return m_widthModify;
	}
	
	public virtual bool IsEnableHeightModify()
	{
		return m_heightModify;
	}
	
	public virtual Rect GetBounds()
	{
		return m_bounds;
	}
	
	public virtual void Main()
	{
	}
	
}
