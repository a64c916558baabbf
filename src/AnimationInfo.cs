/*
 * Inspector settings for one animation type; defaults leave speed unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationInfo
{	
	public EAnimationType type = EAnimationType.Idle;
	public float speedModifier = 1.0f;
	public int layer = 0;
	public AnimationBlendMode blendMode = AnimationBlendMode.Blend;
}
