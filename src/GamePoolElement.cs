using UnityEngine;

/// <summary>
/// One entry of GamePoolManager.m_pools: the pool that serves this type.
/// </summary>
[System.Serializable]
public class GamePoolElement
{
	public EGamePool type;
	public GamePool gamePool;
}
