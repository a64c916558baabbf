/*
 * Per-level buff parameters: each getter indexes its array by currentLevel and falls back to entry
 * 0 when the level is negative. Every array therefore needs an entry for each level used.
 */
using System;
using UnityEngine;

[Serializable]
public class BuffInfo {
    public EBuffType buffType;
    public bool isSelfOnly;

    public float[] durations;

    public float []attackAdditiveRate;
    public float []hpAdditiveRate;
    public float []scaleRate;

    [System.NonSerialized]
    public int currentLevel;

    public virtual float GetDuration() {
        // Example: currentLevel 2 reads durations[2]; currentLevel -1 reads durations[0].
        return currentLevel < 0 ? durations[0] : durations[currentLevel];
    }

    public virtual float GetAttackAdditiveRate() {
        return currentLevel < 0 ? attackAdditiveRate[0] : attackAdditiveRate[currentLevel];
    }

    public virtual float GetHpAdditiveRate() {
        return currentLevel < 0 ? hpAdditiveRate[0] : hpAdditiveRate[currentLevel];
    }

    public virtual float GetScaleRate() {
        return currentLevel < 0 ? scaleRate[0] : scaleRate[currentLevel];
    }
}
