/*
 * Jitters this object, typically a camera, by a random offset every frame for a set time. The
 * Shake overloads only set the timer, and optionally the range. LateUpdate counts the timer down
 * after other updates run and skips frames where time is paused.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public float m_normalShakeTime = 1f;
    public Vector3 m_randomRange = new Vector3( 2, 2, 0 );
    private float m_shakeTimer;
    private Vector3 offset;

    public virtual void LateUpdate()
    {

        if ( m_shakeTimer > 0 && Time.deltaTime>0 )
        {
            m_shakeTimer -= Time.deltaTime;
            OnShake();
        }
    }

    public virtual void Shake(float time)
    {
        m_shakeTimer = time;
    }

    public virtual void Shake()
    {
        m_shakeTimer = m_normalShakeTime;
    }

    public virtual void Shake(float time, Vector3 range)
    {
        m_shakeTimer = time;
        // The new range persists and is also used by later shakes.
        m_randomRange = range;
    }

    public virtual void OnShake()
    {
        this.offset.x = Random.Range( -m_randomRange.x, m_randomRange.x );
        this.offset.y = Random.Range( -m_randomRange.y, m_randomRange.y );
        this.offset.z = Random.Range( -m_randomRange.z, m_randomRange.z );
        // Each offset is added to the current position rather than to a stored resting position.
        this.transform.position = this.transform.position + offset;
    }
}
