using UnityEngine;

/// <summary>
/// Sits on the camera's target and holds the world-space area CameraScrolling keeps the camera
/// inside. m_bounds is the default; a modifier trigger swaps in its own area until it resets.
/// </summary>
[System.Serializable()]
public class CameraTargetAttributes : MonoBehaviour
{
	// Default area (x, y the lower-left corner); large enough by default to never hold the
	// camera back.
	public Rect m_bounds = new Rect(-100000, -100000, 200000, 200000);
	
	private bool m_useSetBounds = false;
	
	private Rect m_setBounds;
	
	public virtual void SetBounds(Rect bounds)
	{
		m_setBounds = bounds;
		m_useSetBounds = true;
	}
	
	/// <summary>
	/// Back to m_bounds, whatever it holds now.
	/// </summary>
	public virtual void ResetBounds()
	{
		m_useSetBounds = false;
	}
	
	public virtual Rect GetBounds()
	{
		return m_useSetBounds ? m_setBounds : m_bounds;
	}
}
