/*
 * Drives a player through its CharacterController for side-on movement. Each Update reads
 * horizontal input into a smoothed speed, applies gravity and jumping, and carries the player by
 * however far the platform under it moved. It then calls Move once and turns toward the movement
 * direction. Jumps go through SendMessage: ApplyJumping sends DidJump, which this component
 * receives itself to set the jump state, while DidJumpReachApex and DidLand go to any listener.
 * OnControllerColliderHit runs during Move and records the platform stood on for the next Update,
 * and FixedUpdate keeps z at 0.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("2D Platformer/Platformer Controller")]
[RequireComponent(typeof (CharacterController))]
public class PlatformerController : MonoBehaviour
{
    public bool canControl = true;

    /// <summary>
    /// Awake calls Spawn, which reads this position, so it must be assigned before play starts.
    /// </summary>
    public Transform spawnPoint;

    public PlatformerControllerMovement movement;

    public PlatformerControllerJumping jump;

    private CharacterController controller;

    private Transform activePlatform;

    /// <summary>
    /// The player position after the last Move, kept in the platform's local space and in world
    /// space; transforming the local point again and comparing it with the world one gives how far
    /// the platform moved.
    /// </summary>
    private Vector3 activeLocalPlatformPoint;

    private Vector3 activeGlobalPlatformPoint;

    private Vector3 lastPlatformVelocity;

    private bool areEmittersOn;

    public virtual void Awake()
    {
        movement.direction = transform.TransformDirection(Vector3.forward);
        controller = GetComponent(typeof (CharacterController)) as CharacterController;
        Spawn();
    }

    public virtual void Spawn()
    {
        movement.verticalSpeed = 0;
        movement.speed = 0;
        transform.position = spawnPoint.position;
    }

    public virtual void OnDeath()
    {
        Spawn();
    }

    public virtual void UpdateSmoothedMovementDirection()
    {
        float h = Input.GetAxis("Horizontal");

        // With control off, input reads as 0, so grounded speed eases down to 0 rather than
        // stopping at once.
        if (!canControl) h = 0;
        // Uses a 0.1 dead zone; direction only changes on real input, so the last direction is
        // kept while idle.
        movement.isMoving = Mathf.Abs(h) > 0.1f;
        if (movement.isMoving) movement.direction = new Vector3(h, 0, 0);

        if (controller.isGrounded)
        {
            // Speed closes speedSmoothing × deltaTime of the gap to the target each frame: with
            // speedSmoothing 10, deltaTime 0.02 and walkSpeed 3 from rest, it closes 0.2 of the
            // gap and reaches 0.6 on the first frame.
            float smoothFraction = movement.speedSmoothing * Time.deltaTime;
            float targetSpeed = Mathf.Min(Mathf.Abs(h), 1f);
            // More than one touch selects runSpeed.
            if ((Input.touchCount > 1) && (canControl)) targetSpeed *= movement.runSpeed; else targetSpeed *= movement.walkSpeed;
            movement.speed = Mathf.Lerp(movement.speed, targetSpeed, smoothFraction);
            movement.hangTime = 0;
        }
        else
        {
            movement.hangTime += Time.deltaTime;
            // In the air, speed is frozen; input instead adds inAirControlAcceleration per second
            // to inAirVelocity, using only the input's sign, and Update clears it on landing.
            if (movement.isMoving) movement.inAirVelocity += new Vector3(Mathf.Sign(h), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration;
        }
    }

    public virtual void FixedUpdate()
    {
        Vector3 position = transform.position;
        position.z = 0;
        transform.position = position;
    }

    public virtual void ApplyJumping()
    {
        // Jumps are at least repeatTime apart.
        if (!(jump.lastTime + jump.repeatTime <= Time.time)) return;
        // Needs ground contact and a press within jump.timeout seconds; DidJump then sets
        // lastButtonTime to -10 so the same press cannot jump twice.
        if (controller.isGrounded && jump.enabled && !(Time.time >= jump.lastButtonTime + jump.timeout))
        {
            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
            // Starts the jump with the platform's last velocity, so jumping off a moving platform
            // keeps its motion.
            movement.inAirVelocity = lastPlatformVelocity;
            SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void ApplyGravity()
    {
        bool jumpHeld = Input.GetButton("Jump");

        if (!canControl) jumpHeld = false;

        // The apex is the first call in which vertical speed is no longer positive.
        if ((jump.jumping && !jump.reachedApex) && !(movement.verticalSpeed > 0))
        {
            jump.reachedApex = true;
            SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
        }
        // While rising with Jump held, below lastStartHeight + extraHeight and not blocked above,
        // gravity is skipped, so holding the button lengthens the climb.
        if ((jump.jumping && (movement.verticalSpeed > 0)) && ((jumpHeld && (transform.position.y < (jump.lastStartHeight + jump.extraHeight))) && !IsTouchingCeiling()))
        {
            return;
        }

        // Grounded speed is reset each frame to one step of gravity instead of accumulating.
        if (controller.isGrounded)
            movement.verticalSpeed = -movement.gravity * Time.deltaTime;
        else
            movement.verticalSpeed -= movement.gravity * Time.deltaTime;

        movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
    }

    public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
    {
        // From v² = 2gh: a height of 2 with gravity 20 gives sqrt(80) ≈ 8.94.
        return Mathf.Sqrt((2 * targetJumpHeight) * movement.gravity);
    }

    public virtual void DidJump()
    {
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = transform.position.y;
        jump.lastButtonTime = -10;
    }

    public virtual void UpdateEffects()
    {
        bool wereEmittersOn = areEmittersOn;
        // Emitters follow the rising part of a jump, and the children are searched only when that
        // state flips.
        this.areEmittersOn = jump.jumping && (movement.verticalSpeed > 0);
        if (wereEmittersOn != areEmittersOn)
        {
            ParticleEmitter[] emitterArray = null;
            emitterArray = GetComponentsInChildren(typeof (ParticleEmitter)) as ParticleEmitter[];

            for (int i = 0; i < emitterArray.Length; i++) emitterArray[i].emit = areEmittersOn;

        }
    }

    public virtual void Update()
    {
        UpdateSmoothedMovementDirection();
        // A press is recorded here; ApplyJumping uses it within jump.timeout seconds.
        if (Input.GetButtonDown("Jump") && canControl) jump.lastButtonTime = Time.time;
        // Gravity runs before jumping so that a jump speed set on a grounded frame is not
        // overwritten by the grounded gravity step before Move.
        ApplyGravity();
        ApplyJumping();
        // Follows the platform first and then clears it; Move below calls OnControllerColliderHit,
        // which sets it again only if the player still lands on one.
        if (activePlatform != null)
        {
            var temp = activePlatform.TransformPoint(activeLocalPlatformPoint);
            var delta = temp - activeGlobalPlatformPoint;
            transform.position = transform.position + delta;
            // The platform's velocity is its shift this frame divided by deltaTime, and the next
            // ApplyJumping uses it.
            lastPlatformVelocity = (temp - activeGlobalPlatformPoint) / Time.deltaTime;
        }
        else
        {
            lastPlatformVelocity = Vector3.zero;
        }
        activePlatform = null;

        Vector3 pos = transform.position;
        var move_direction = movement.direction * movement.speed + new Vector3(0, movement.verticalSpeed, 0) + movement.inAirVelocity;

        move_direction *= Time.deltaTime;
        movement.collisionFlags = controller.Move(move_direction);
        // Measured from the actual displacement after pos was taken, so it reflects collisions and
        // excludes the platform shift.
        movement.velocity = (transform.position - pos) / Time.deltaTime;

        if (activePlatform != null)
        {
            activeGlobalPlatformPoint = transform.position;
            activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
        }
        // The sqrMagnitude check avoids calling LookRotation on a near-zero vector.
        if (movement.direction.sqrMagnitude > 0.01f) transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(movement.direction), Time.deltaTime * movement.rotationSmoothing);

        if (controller.isGrounded)
        {
            movement.inAirVelocity = Vector3.zero;
            if (jump.jumping)
            {
                jump.jumping = false;
                SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
                var temp = movement.direction * movement.speed + movement.inAirVelocity;
                if (temp.sqrMagnitude > 0.01f) movement.direction = temp.normalized;
            }
        }
    }

    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Only hits made while moving mostly downward onto a mostly upward-facing surface, both
        // beyond 0.9, count as standing on a platform; upward moves are ignored.
        if (hit.moveDirection.y > 0.01f) return;
        if (hit.moveDirection.y < -0.9f)
        {
            if (hit.normal.y > 0.9f) activePlatform = hit.collider.transform;
        }
    }

    public virtual float GetSpeed()
    {
        return movement.speed;
    }

    public virtual Vector3 GetVelocity()
    {
        return movement.velocity;
    }

    public virtual bool IsMoving()
    {
        return movement.isMoving;
    }

    public virtual bool IsJumping()
    {
        return jump.jumping;
    }

    public virtual bool IsTouchingCeiling()
    {
        // The flags come from the last Move in Update.
        return (movement.collisionFlags & CollisionFlags.Above) != 0;
    }

    public virtual Vector3 GetDirection()
    {
        return movement.direction;
    }

    public virtual float GetHangTime()
    {
        return movement.hangTime;
    }

    public virtual void Reset()
    {
        gameObject.tag = "Player";
    }

    public virtual void SetControllable(bool controllable)
    {
        canControl = controllable;
    }

}
