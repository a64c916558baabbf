using UnityEngine;

/// <summary>
/// Sits on the main camera and follows a target in x and y, keeping its own z. The camera eases
/// toward the target, or jumps there on a snap, and never leaves the target's
/// CameraTargetAttributes bounds.
/// </summary>
[System.Serializable()]
public class CameraScrolling : MonoBehaviour
{
	// How fast the camera catches up; the fraction of the gap closed per frame is springiness
	// times deltaTime.
	public float springiness = 4.0f;
	
	private Transform m_target = null;
	
	private CameraTargetAttributes m_targetAttributes = null;
	
	/// <summary>
	/// With snap the camera moves onto the target at once; otherwise it eases there from where it
	/// is.
	/// </summary>
	public virtual void SetTarget(Transform target, bool snap)
	{
		m_target = target;
		m_targetAttributes = null;
		if (m_target != null)
			m_targetAttributes = m_target.GetComponent(typeof(CameraTargetAttributes)) as CameraTargetAttributes;
		if (snap && m_target != null)
			transform.position = GetGoalPosition();
	}
	
	/// <summary>
	/// Runs after the target has moved this frame. A paused game (deltaTime 0) holds the camera
	/// still.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (m_target == null)
			return;
		transform.position = Vector3.Lerp(transform.position, GetGoalPosition(), Time.deltaTime * springiness);
	}
	
	/// <summary>
	/// The target's x and y at the camera's own z, clamped into the bounds when the target has
	/// them.
	/// </summary>
	private Vector3 GetGoalPosition()
	{
		Vector3 goal = m_target.position;
		goal.z = transform.position.z;
		if (m_targetAttributes != null) {
			Rect bounds = m_targetAttributes.GetBounds();
			goal.x = Mathf.Clamp(goal.x, bounds.xMin, bounds.xMax);
			goal.y = Mathf.Clamp(goal.y, bounds.yMin, bounds.yMax);
		}
		return goal;
	}
}
