/*
 * Holds two public float settings set in the constructor: a base audio volume of 1 and a pitch
 * randomness of 0.05.
 */
using System;
using UnityEngine;

[Serializable]
public class Foot : MonoBehaviour
{
    public float baseFootAudioVolume;
    public float soundEffectPitchRandomness;
    
    public Foot()
    {
        this.baseFootAudioVolume = 1f;
        this.soundEffectPitchRandomness = 0.05f;
    }
    
    public virtual void Main()
    {
    }
}
