/*
 * Scales the legacy ParticleRenderer's maximum particle size with the object's world x scale,
 * multiplying the size read in Awake each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticleScaleModifier : MonoBehaviour
{
    private float m_oriMaxScale;
    
    private ParticleRenderer render;
    
    public ParticleScaleModifier()
    {
    }
    
    public virtual void Awake()
    {
        this.render = (this.GetComponent(typeof(ParticleRenderer))) as ParticleRenderer;
        // Read once so the per-frame multiply never compounds.
        this.m_oriMaxScale = this.render.maxParticleSize;
    }
    
    public virtual void Update()
    {
        this.render.maxParticleSize = this.m_oriMaxScale * this.transform.lossyScale.x;
    }
    
    public virtual void Main()
    {
    }
}
