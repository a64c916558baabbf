/*
 * Moves an actor through a CharacterController using its own integration of speed, a decaying
 * impulse, friction and gravity. Awake picks the controller on m_characterContorllerObject when
 * that object has one, and otherwise the controller on this object; it also saves that object's
 * layer for DetectCollisions. Each unpaused Update clamps the frame time and calls Update_, which
 * works out one displacement and passes it to Move once per frame. Other components steer the
 * actor through the fields and setters: direction scales speed per axis, impulses add straight to
 * the displacement, and speed or gravity can be overwritten at any time. Awake must have run
 * before any member that reads m_controller.
 */
using System;
using UnityEngine;

[Serializable]
public class ActorPhysics : MonoBehaviour
{
    /// <summary>
    /// Per-axis limits applied as plus or minus this value; the MaxValue default leaves speed
    /// effectively unclamped.
    /// </summary>
    public    Vector3 m_maxSpeed = new Vector3(Single.MaxValue, Single.MaxValue, Single.MaxValue);
    /// <summary>
    /// Applied as plus or minus this value, but only inside the friction step, so with friction
    /// disabled the impulse is never clamped.
    /// </summary>
    public    Vector3 m_maxImpulse = new Vector3(Single.MaxValue, Single.MaxValue, Single.MaxValue);
    /// <summary>
    /// Positive values pull toward negative y, since Update_ subtracts m_gravity × deltaTime from
    /// speed.y; friction also scales with its absolute value.
    /// </summary>
    public    float m_gravity = 45f;
    /// <summary>
    /// Multiplied by |m_gravity| to give the impulse lost per second; with the defaults that is 45
    /// × 0.5 = 22.5.
    /// </summary>
    public    float m_friction = 0.5f;
    public    bool m_enableGravity = true;
    public    bool m_enableFriction = true;
    public    GameObject m_characterContorllerObject;

    private    Vector3 m_speed = new Vector3(0, 0, 0);

    private    Vector3 m_acceleration = new Vector3(0, 0, 0);

    /// <summary>
    /// Per-axis multiplier on speed in Update_ and on offsets in Translate; an axis left at 0 never
    /// moves from speed, only from impulse.
    /// </summary>
    public    Vector3 m_moveDirection = new Vector3(0, 0, 0);

    /// <summary>
    /// Added to the displacement every frame regardless of direction, then worn down by friction
    /// and gravity.
    /// </summary>
    private    Vector3 m_impulse = new Vector3(0, 0, 0);

    /// <summary>
    /// The displacement passed to Move in the last Update_, not a per-second rate.
    /// </summary>
    private    Vector3 m_movement = new Vector3(0, 0, 0);

    [NonSerialized]
    private static    float m_maxDeltaTime = 0.04f;
    private    CharacterController m_controller;

    /// <summary>
    /// Layer saved in Awake and restored by DetectCollisions(true).
    /// </summary>
    private    int m_oriLayer;

    public virtual void Awake()
    {
        // Needs both the object and a CharacterController on it; an object without one falls
        // through to this object's own controller.
        if (m_characterContorllerObject != null && (m_characterContorllerObject.GetComponent(typeof(CharacterController)) as CharacterController) != null)
        {
            m_controller = m_characterContorllerObject.GetComponent(typeof(CharacterController)) as CharacterController;
            m_oriLayer = m_characterContorllerObject.layer;
            return;
        }
            m_controller = GetComponent(typeof(CharacterController)) as CharacterController;
            m_oriLayer = gameObject.layer;

        
    }

    public virtual void Update()
    {
        // On paused frames Update_ is not called, so speed and impulse are not advanced until play
        // resumes.
        if (SceneManager.Singleton().IsGamePaused())
            return;
        if (Time.deltaTime <= m_maxDeltaTime)
        {
            Update_(Time.deltaTime);
        }
        else
        {
            Update_(m_maxDeltaTime);
        }
    }

    public virtual void Update_(float deltaTime)
    {
        //1 修正速度
        m_speed.x += m_acceleration.x * deltaTime;
        m_speed.y += m_acceleration.y * deltaTime;
        m_speed.z += m_acceleration.z * deltaTime;

        // Each axis is clamped to [-max, max]; with max.x 10, a speed.x of 12 becomes 10 and -12
        // becomes -10.
        m_speed.x = m_speed.x <= m_maxSpeed.x ? m_speed.x : m_maxSpeed.x;
        m_speed.y = m_speed.y <= m_maxSpeed.y ? m_speed.y : m_maxSpeed.y;
        m_speed.z = m_speed.z <= m_maxSpeed.z ? m_speed.z : m_maxSpeed.z;
        m_speed.x = m_speed.x >= -m_maxSpeed.x ? m_speed.x : -m_maxSpeed.x;
        m_speed.y = m_speed.y >= -m_maxSpeed.y ? m_speed.y : -m_maxSpeed.y;
        m_speed.z = m_speed.z >= -m_maxSpeed.z ? m_speed.z : -m_maxSpeed.z;

        //2 修正移动
        m_movement.x = m_moveDirection.x * m_speed.x * deltaTime + m_impulse.x * deltaTime;
        // On every axis, the displacement uses speed and impulse from before this frame's friction
        // and gravity, which only take effect on the next frame. For example, on x with direction
        // 1, speed 3, impulse 10 and deltaTime 0.02, the result is 0.06 + 0.2 = 0.26.
        m_movement.y = m_moveDirection.y * m_speed.y * deltaTime + m_impulse.y * deltaTime;
        m_movement.z = m_moveDirection.z * m_speed.z * deltaTime + m_impulse.z * deltaTime;

        //3 修正摩擦
        if (m_enableFriction)
        {
            // Horizontal impulse only loses to friction while grounded, so a sideways push carries
            // on undiminished through the air; vertical impulse always loses it.
            if (IsGrounded())
            {
                // Each component shrinks toward zero by |gravity| × friction × deltaTime, keeps
                // its sign, and snaps to 0 once it is smaller than that step. With the defaults at
                // deltaTime 0.02 the step is 0.45: 10 becomes 9.55, -10 becomes -9.55, and 0.3
                // becomes 0.
                m_impulse.x = (Mathf.Abs(m_impulse.x) > Mathf.Abs(m_gravity) * m_friction * deltaTime) ? ((m_impulse.x <= 0) ? -1 : 1) * (Mathf.Abs(m_impulse.x) - Mathf.Abs(m_gravity) * m_friction * deltaTime) : 0;
                m_impulse.z = (Mathf.Abs(m_impulse.z) > Mathf.Abs(m_gravity) * m_friction * deltaTime) ? ((m_impulse.z <= 0) ? -1 : 1) * (Mathf.Abs(m_impulse.z) - Mathf.Abs(m_gravity) * m_friction * deltaTime) : 0;
            }
            m_impulse.y = (Mathf.Abs(m_impulse.y) > Mathf.Abs(m_gravity) * m_friction * deltaTime) ? ((m_impulse.y <= 0) ? -1 : 1) * (Mathf.Abs(m_impulse.y) - Mathf.Abs(m_gravity) * m_friction * deltaTime) : 0;

            // Clamped after the decay, so an impulse added above the limit is cut back on the next
            // frame.
            m_impulse.x = (m_impulse.x <= m_maxImpulse.x) ? m_impulse.x : m_maxImpulse.x;
            m_impulse.y = (m_impulse.y <= m_maxImpulse.y) ? m_impulse.y : m_maxImpulse.y;
            m_impulse.z = (m_impulse.z <= m_maxImpulse.z) ? m_impulse.z : m_maxImpulse.z;
            m_impulse.x = (m_impulse.x >= -m_maxImpulse.x) ? m_impulse.x : -m_maxImpulse.x;
            m_impulse.y = (m_impulse.y >= -m_maxImpulse.y) ? m_impulse.y : -m_maxImpulse.y;
            m_impulse.z = (m_impulse.z >= -m_maxImpulse.z) ? m_impulse.z : -m_maxImpulse.z;
        }

        //4 修正重力
        if (m_enableGravity)
        {
            m_speed.y -= m_gravity * deltaTime;
            // Vertical impulse that opposes gravity also loses gravity × deltaTime and stops at
            // zero without reversing; impulse pointing the same way as gravity is left alone. With
            // gravity 45 and deltaTime 0.02, +2 becomes 1.1, then 0.2, then 0.
            if (0 < m_gravity)
                m_impulse.y = (m_impulse.y <= 0) ? m_impulse.y : Mathf.Max(0, m_impulse.y - m_gravity * deltaTime);
            else
                m_impulse.y = (m_impulse.y >= 0) ? m_impulse.y : Mathf.Min(0, m_impulse.y - m_gravity * deltaTime);
        }

        // IsGrounded reflects the previous Move, because Move runs last; while standing, a falling
        // speed.y is reset to -5 so it does not keep growing.
        if (m_enableGravity && IsGrounded() && 0 > m_speed.y)
            m_speed.y = -5f;
        //5 执行移动

		m_controller.Move(m_movement);
    }

    //------------------------------------------------------------------------
    public    void SetPosition(Vector3 pos)
    {
        // Sets the transform directly, so no collision is checked.
        m_controller.transform.position = pos;
    }

    public    Vector3 GetPosition()
    {
		return m_controller.transform.position;
    }

    public    void SetPositionX(float x)
    {
		Vector3 position = m_controller.transform.position;
		position.x = x;
		m_controller.transform.position = position;
    }

    public    void SetPositionY(float y)
    {
		Vector3 position = m_controller.transform.position;
		position.y = y;
		m_controller.transform.position = position;
    }

    public    void SetPositionZ(float z)
    {
		Vector3 position = m_controller.transform.position;
		position.z = z;
		m_controller.transform.position = position;
    }

    public    void Translate(Vector3 offset)
    {
        // Goes through Move, so collisions apply, but each axis is first scaled by
        // m_moveDirection: an offset of (2,1,0) with direction (-1,0,0) moves (-2,0,0).
        offset.x = offset.x * m_moveDirection.x;
        offset.y = offset.y * m_moveDirection.y;
        offset.z = offset.z * m_moveDirection.z;
        m_controller.Move(offset);
    }

    //-------------------------------------------------
    public    void AddImpulse(Vector3 impulse)
    {
        // Accumulates; the sum starts decaying on the next Update_ and is clamped only when
        // friction is enabled.
        m_impulse = m_impulse + (impulse);
    }

    public    void SetImpulse(Vector3 impulse)
    {
        m_impulse = impulse;
    }

    public    Vector3 GetImpulse()
    {
        return m_impulse;
    }

    public    void AddImpulseX(float impulseX)
    {
        m_impulse.x = m_impulse.x + impulseX;
    }

    public    float GetImpulseX()
    {
        return m_impulse.x;
    }

    public    void AddImpulseY(float impulseY)
    {
        m_impulse.y = m_impulse.y + impulseY;
    }

    public    float GetImpulseY()
    {
        return m_impulse.y;
    }

    public    void AddImpulseZ(float impulseZ)
    {
        m_impulse.z = m_impulse.z + impulseZ;
    }

    public    float GetImpulseZ()
    {
        return m_impulse.z;
    }

    public    bool IsGrounded()
    {
        return m_controller.isGrounded;
    }

    public    void SetSpeed(Vector3 speed)
    {
        m_speed = speed;
    }

    public    Vector3 GetSpeed()
    {
        return m_speed;
    }

    public    void SetSpeedX(float speedX)
    {
        m_speed.x = speedX;
    }

    public    float GetSpeedX()
    {
        return m_speed.x;
    }

    public    void SetSpeedY(float speedY)
    {
        m_speed.y = speedY;
    }

    public    float GetSpeedY()
    {
        return m_speed.y;
    }

    public    void SetSpeedZ(float speedZ)
    {
        m_speed.z = speedZ;
    }

    public    float GetSpeedZ()
    {
        return m_speed.z;
    }

    public    void SetDirection(Vector3 direction)
    {
        m_moveDirection = direction;
    }

    public    Vector3 GetDirection()
    {
        return m_moveDirection;
    }

    public    void SetDirectionX(float directionX)
    {
		// A changed value turns the controller's transform, or this one if there is no controller,
		// 180° about Y, while setting the same value again turns nothing; going from 1 to -1 turns
		// once, and going back turns again.
		if (m_moveDirection.x != directionX)
		{
            if (m_controller != null)
                m_controller.transform.Rotate(0f, 180f, 0f);
            else transform.Rotate(0f, 180f, 0f);
        }
        m_moveDirection.x = directionX;
    }

    public    float GetDirectionX()
    {
        return m_moveDirection.x;
    }

    public    void SetDirectionY(float directionY)
    {
        m_moveDirection.y = directionY;
    }

    public    float GetDirectionY()
    {
        return m_moveDirection.y;
    }

    public    void SetDirectionZ(float directionZ)
    {
        m_moveDirection.z = directionZ;
    }

    public    float GetDirectionZ()
    {
        return m_moveDirection.z;
    }

    public    void Rotate(Vector3 axis)
    {
        m_controller.transform.Rotate(axis);
    }

    public    void RotateX(float axis)
    {
        m_controller.transform.Rotate(new Vector3(axis, 0, 0));
    }

    public    void RotateY(float axis)
    {
        m_controller.transform.Rotate(new Vector3(0, axis, 0));
    }

    public    void RotateZ(float axis)
    {
        m_controller.transform.Rotate(new Vector3(0, 0, axis));
    }

    public    void SetGravity(float gravity)
    {
        m_gravity = gravity;
    }

    public    float GetGravity()
    {
        return m_gravity;
    }

    public    bool IsOnLeftSide(GameObject obj)
    {

        // Compares world x only; y and z are ignored.
        return obj.transform.position.x < m_controller.transform.position.x;
    }

    public    void DetectCollisions(bool flag)
    {
        // Chooses the object the same way Awake did, so the restored layer is the one saved from
        // that object.
        if (m_characterContorllerObject != null && (m_characterContorllerObject.GetComponent(typeof(CharacterController)) as CharacterController) != null)
        {
            // false moves the object to layer 16, and true restores the saved layer.
            m_characterContorllerObject.layer = ((!flag) ? 16 : m_oriLayer);
            return ;
        }
            gameObject.layer = ((!flag) ? 16 : m_oriLayer);
       
        
    }

    //保留物理系统记录的移动速度
    public    Vector3 GetMovement()
    {
        return m_movement;
    }

    public    bool IsMoving()
    {
        // Only the horizontal axes count, so purely vertical motion reports false; 0.001 filters
        // out tiny leftovers.
        return Mathf.Abs(m_movement.x) > 0.001f || Mathf.Abs(m_movement.z) > 0.001f;
    }


    public    void Reset()
    {
        // Clearing the direction stops speed-driven motion until a direction is set again; speed
        // and gravity keep their values.
        m_moveDirection = Vector3.zero;
        m_impulse = Vector3.zero;
    }
}
