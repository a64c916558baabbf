/*
 * Serializable settings for one skill: animations, timing, impulses, summons and buffs, with
 * per-level tables indexed by currentLevel. A currentLevel below zero means no level, and the
 * getters then return the base value or zero.
 */
using UnityEngine;
using System;

[Serializable]
public class Skill
{
    #region variable
    public ESkillType type = ESkillType.Melee;
    public float probability = 1f;

    public bool alwaysCanAttack = false;

    public EAnimationType beginAnimationType = EAnimationType.Invalid;
    public EAnimationType animationType = EAnimationType.Idle;
    public EAnimationType endAnimationType = EAnimationType.Invalid;

    public int stun = 20;
    public int stamina = 30;

    public float attackRange = 1;

    public int levelCount = 0;

    public bool durationAsAnimation = true;

    public float duration = 0.3f;
    public float coolDowntime = 0.3f;

    /// <summary>
    /// When currentLevel is 0 or more, it must be a valid index into each table a getter reads.
    /// </summary>
    public float[] durations;
    public float[] attackAdditiveRate;
    public float[] coolDowntimeReductionRate;
    public bool invincible = false;

    public GameObject effectiveObj;
    public GameObject effect;
    public Vector3 selfImpulse = Vector3.zero;
    public Vector3 impulse = new Vector3(0, 0, 0);

    public bool multiTimeHurt = false;
    public float hurtDeltaTime = 0.3f;

    // summon info
    public bool useSummon = false;
    public EGamePool summonType;
    public int summonCount = 1;
    public bool summonedActorDirectionSameAsMaster = true;
    public Vector3 summonedActorInitPositionOffset = Vector3.zero;
    public Vector3 summonedActorRandomOffset = Vector3.zero;
    public Vector3 summonedActorInitImpulse = Vector3.zero;

    public int attackSucceedAudio = -1;

    public BuffInfo[] buffs;

    /// <summary>
    /// Not serialized, so it starts at -1 after loading and is set at run time.
    /// </summary>
    [NonSerialized] public int currentLevel = -1;
    #endregion

    #region implemented method
    public virtual float GetAttackAdditiveRate()
    {
        if ( currentLevel < 0 )
            return 0;

        return attackAdditiveRate[currentLevel];
    }

    public virtual float GetCoolDowntimeReductionRate()
    {
        if ( currentLevel < 0 )
            return 0;

        return coolDowntimeReductionRate[currentLevel];
    }

    public virtual float GetCoolDownTime()
    {
        if ( currentLevel < 0 )
            return coolDowntime;

        // Example: a coolDowntime of 0.3 with a 0.2 reduction at the current level gives 0.3 * 0.8
        // = 0.24.
        return coolDowntime * ( 1 - coolDowntimeReductionRate[currentLevel] );
    }

    public virtual BuffInfo[] GetBuffs()
    {
        for (int i = 0; i < buffs.Length; i++)
        {
            // This writes the skill's level into every buff and returns the same array, so callers
            // get buffs at this level.
            buffs[i].currentLevel = currentLevel;
        }
        return buffs;
    }

    public virtual float GetDuration()
    {
        // An empty durations table falls back to duration even when a level is set.
        if ( durations.Length == 0 || currentLevel < 0 )
            return duration;

        return durations[currentLevel];
    }
    #endregion

}
