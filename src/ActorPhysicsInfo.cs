/*
 * Serializable holder of walking, running and jump speed values, with no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class ActorPhysicsInfo
{
    public float m_walkSpeed = 3f;

    public float m_runSpeed = 10f;

    public float m_walkJumpSpeed = 10f;

    public float m_runJumpSpeed = 20f;

    public float m_walkJumpSpeedAdjust = 10f;

    public float m_runJumpSpeedAdjust = 20f;
}
