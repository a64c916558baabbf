/*
 * Applies inspector settings to the actor's Animation component once at Start. For each entry it
 * finds the clip by the name AnimationType gives for its type and sets speed, layer and blend
 * mode.
 */
using System;
using UnityEngine;

[RequireComponent (typeof(Actor))]
[Serializable]
public class AnimationController : MonoBehaviour
{	
	public AnimationInfo[] m_animationInfoList;
	public bool m_animateOnlyIfVisible = true;
	
	public virtual void Start()
	{
		Actor actor = GetComponent(typeof(Actor)) as Actor;
		if (actor.GetAnimation() != null)
		{
			actor.GetAnimation().animateOnlyIfVisible = m_animateOnlyIfVisible;
			int i = 0;
			int length = m_animationInfoList.Length;
			while(i < length)
			{
				AnimationState animState = actor.GetAnimation()[AnimationType.Get(m_animationInfoList[i].type)];
				if (animState != null)
				{
					// Speed is multiplied, not replaced: a clip at speed 1.0 with modifier 1.5
					// ends at 1.5.
					animState.speed *= m_animationInfoList[i].speedModifier;
					animState.layer = m_animationInfoList[i].layer;
					animState.blendMode = m_animationInfoList[i].blendMode;
				}
				else 
				{
					Debug.Log("No animation "+m_animationInfoList[i].type + " in " + gameObject);
				}
				++i;
			}
		}
	}
}
