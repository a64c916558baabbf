using UnityEngine;
/// <summary>
/// 掉落项
/// </summary>
[System.Serializable]
public class Loot
{
    public Loot () {
        // Defaults mean one point per item and a drop probability of 1 unless the inspector
        // overrides them.
        eachPoint = 1;
        dropProbability = 1;
    }
	public EGamePool itemType;  
    /// <summary>
    /// 单个积分
    /// </summary>
    public int eachPoint;
    /// <summary>
    /// 掉落概率
    /// </summary>
    public float dropProbability;
    /// <summary>
    /// 掉落物个数
    /// </summary>
	public int[] dropCount;
}

/// <summary>
/// 他的状态，完全坚持状态，可能的话，由json表进行配基
/// </summary>
[System.Serializable]
public class EnemyInfo : ActorInfo
{	
	/// <summary>
	/// One entry per kind of item this enemy can drop.
	/// </summary>
	public Loot[] lootList;
    /// <summary>
    /// 这个机器人对游戏模式的偏爱程度系数
    /// </summary>
	public float[] modeFactor;
}
