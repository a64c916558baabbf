using UnityEngine;
using System;
using Boo.Lang;
/// <summary>
/// 所有Actor都是从他继承而来的。
/// </summary>
[System.Serializable]
public class ActorBase : MonoBehaviour
{		
    //一般物体可以直接销毁，但是某些类型的物体在销毁时刻有特别需求，可以用这个回调
    protected ICallable m_lifeControllCallback;
    //父亲对子代的影响度
	protected float m_fatherRate = 0;
	//它的老爹们
	protected ActorBase m_father;
	//他生出来的孩子们
	protected ActorBase[] m_summons;
	//当前孩子数量
	protected int m_summonsCount = 0;
    //这个实体本身
	public GameObject root;
	public bool m_needSaveSummons;
//-------------------------------------------------------------------------------
    /// <summary>
    /// 设置在真正销毁时候产生的回调
    /// </summary>
    /// <param name="func"></param>
    public virtual void SetLifeControllCallback(ICallable func)
    {
        m_lifeControllCallback = func;
    }
	
	/// <summary>
	/// 销毁自己
	/// </summary>
	public virtual void DestorySelf()
	{
        GameObject obj = (root == null) ? gameObject : root;

        // Unregisters from the father first, so the father's summon list never keeps a destroyed
        // child.
        if (m_father != null)
            m_father.Unregister(this);

        if (m_lifeControllCallback != null)
        {
            // When a callback is set, it takes over disposal completely and Destroy is not called,
            // whatever the callback returns.
            if (m_lifeControllCallback.Call(new object[1] { obj }) as bool? == true )
            {
            }
        }
        else
        {
            Destroy(obj);
        }
	}
	
	/// <summary>
	/// 设置受到父亲影响的倍率
	/// </summary>
	/// <param name='rate'>
	/// If set to <c>true</c> rate.
	/// </param>
	public virtual void SetFatherRate (float rate)
	{
		m_fatherRate = rate;
	}
	
	/// <summary>
	/// 设置父亲
	/// </summary>
	/// <param name='actorBase'>
	/// If set to <c>true</c> actor base.
	/// </param>
	public virtual void SetFather (ActorBase actorBase)
	{
		if(actorBase != null)
		{
			if(m_father != null)
				m_father.Unregister(this);
			m_father = actorBase;
			m_father.Register(this);
		}
	}
	/// <summary>
	/// Register the specified actorBase.
	/// </summary>
	/// <param name='actorBase'>
	/// If set to <c>true</c> actor base.
	/// </param>
	public virtual bool Register (ActorBase actorBase)
	{
		// Tracking happens only when m_needSaveSummons is set and the array exists; otherwise both
		// calls return false.
		if(m_summons == null || m_needSaveSummons == false)
			return false;
		// There is no bounds check; m_summons must be allocated large enough for every summon that
		// may be alive at once.
		m_summons[m_summonsCount] = actorBase;
		m_summonsCount ++;
		return true;
	}
	
	/// <summary>
	/// 回收
	/// </summary>
	public virtual bool Unregister (ActorBase actorBase)
	{
		if(m_summons == null || m_needSaveSummons == false)
			return false;
		for(int i = 0; i < m_summonsCount; ++i)
		{
			if(m_summons[i] == actorBase)
			{
				// Removal swaps the last entry into the freed slot, so the order of summons is not
				// kept.
				m_summons[i] = m_summons[m_summonsCount -1];
				m_summons[m_summonsCount -1] = null;
				m_summonsCount --;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Main this instance.
	/// </summary>
	public virtual void Main()
	{

	}
}
