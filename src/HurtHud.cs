/*
 * Hit-effect projectile that clears leftover particles whenever it is enabled again.
 */
using UnityEngine;

public class HurtHud : Projectile
{
    private ParticleEmitter m_emitter;

    public override void Awake()
    {
        base.Awake();

        m_emitter = GetComponent(typeof(ParticleEmitter)) as ParticleEmitter;
    }

    /// <summary>
    /// This override does not call base, so Projectile's Reset and Attack on enable do not run
    /// here.
    /// </summary>
    public override void OnEnable()
    {
        if ( m_emitter != null )
            m_emitter.ClearParticles();
    }
}
