/*
 * Draws a flat blob shadow under the target object m_obj. Start detaches the shadow from its
 * parent and resets its rotation. Each LateUpdate it copies the target's position and casts a ray
 * straight down, up to 100 units, against the ground layer mask. On a non-trigger hit it sits just
 * above the hit point and shrinks linearly with height. The renderer is shown only while the
 * target is active and the ground is found below it.
 */
using System;
using UnityEngine;

[Serializable]
public class NormalShadow : MonoBehaviour
{
    public GameObject m_obj;
    
    public float m_nearDistance;
    
    /// <summary>
    /// Scale used at zero height; each axis moves linearly toward zero as height grows.
    /// </summary>
    public Vector3 m_scaleNear;
    
    /// <summary>
    /// Height above ground at which the shadow has shrunk to zero.
    /// </summary>
    public float m_middleDistance;
    
    public Vector3 m_scaleMiddle2;
    
    public Vector3 m_scaleFar;
    
    private MeshRenderer m_renderer;
    
    /// <summary>
    /// Layer mask for the raycast, kept as a float and cast to Int32 when used.
    /// </summary>
    [NonSerializedAttribute]
    private static float m_groundLayer = 8448;
    
    [NonSerializedAttribute]
    private static Vector3 m_rayDirection = new Vector3(0, -1, 0);
    
    [NonSerializedAttribute]
    private static float ms_maxDistance = 100.0f;
    
    public NormalShadow()
    {
        this.m_nearDistance = 0.2f;
        this.m_scaleNear = new Vector3(0.13f, 0.001f, 0.13f);
        this.m_middleDistance = 0.5f;
        this.m_scaleMiddle2 = new Vector3(0.1f, 0.001f, 0.1f);
        this.m_scaleFar = new Vector3(0.08f, 0.001f, 0.08f);
    }
    
    public virtual void Awake()
    {
        this.m_renderer = (this.GetComponent(typeof(MeshRenderer))) as MeshRenderer;
    }
    
    public virtual void Start()
    {
        // Detaching stops the shadow from inheriting the parent's movement, rotation and scale.
        this.transform.parent = null;
        this.transform.rotation = Quaternion.identity;
    }
    
    public virtual void LateUpdate()
    {
        // Visibility is set before UpdatePosition so that a missed raycast can still turn it off
        // this frame.
        this.m_renderer.enabled = this.m_obj.active;
        this.UpdatePosition();
    }
    
    public virtual void UpdatePosition()
    {
        this.gameObject.transform.position = this.m_obj.transform.position;
        RaycastHit hit = new RaycastHit();
        
        // The ray starts at the target's position. If the nearest hit is a trigger, the shadow is
        // hidden, not placed on the ground beyond it.
        if (Physics.Raycast(this.gameObject.transform.position, m_rayDirection, out hit, ms_maxDistance, (Int32)m_groundLayer)
            && !hit.collider.isTrigger)
        {
            // Lifts the shadow 0.09 above the hit point.
            float dist = hit.point.y + 0.09f;
            Vector3 tempPosition = this.gameObject.transform.position;
            tempPosition.y = dist;
            this.gameObject.transform.position = tempPosition;
            
            // Lerp clamps its t, so with a hit distance of 0.25 and m_middleDistance 0.5 the x
            // scale is 0.065, and at 0.5 or more it is 0.
            float tempFloat = Mathf.Lerp(this.m_scaleNear.x, 0, hit.distance / this.m_middleDistance);
            Vector3 tempLocalScale = this.gameObject.transform.localScale;
            tempLocalScale.x = tempFloat;
            this.gameObject.transform.localScale = tempLocalScale;
            
            tempFloat = Mathf.Lerp(this.m_scaleNear.y, 0, hit.distance / this.m_middleDistance);
            tempLocalScale = this.gameObject.transform.localScale;
            tempLocalScale.y = tempFloat;
            this.gameObject.transform.localScale = tempLocalScale;
            
            tempFloat = Mathf.Lerp(this.m_scaleNear.z, 0, hit.distance / this.m_middleDistance);
            tempLocalScale = this.gameObject.transform.localScale;
            tempLocalScale.z = tempFloat;
            this.gameObject.transform.localScale = tempLocalScale;
        }
        else
        {
            // On a miss the shadow stays at the target's position and keeps its last scale, only
            // hidden.
            this.m_renderer.enabled = false;
        }
    }
    
    public virtual void OnDrawGizmos()
    {
    }
    
    public virtual void Main()
    {
    }
}
