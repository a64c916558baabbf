/*
 * Empties the attached ParticleEmitter whenever this component is enabled, so old particles don't
 * reappear.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class EmitterOnOff : MonoBehaviour
{
	public EmitterOnOff()
	{
	}

	public virtual void OnEnable()
	{
		(GetComponent(typeof(ParticleEmitter)) as ParticleEmitter).ClearParticles();
	}

	public virtual void Main()
	{
	}

}
