/*
 * Keeps the object's world rotation at its Awake value by writing it back every frame, so rotating
 * a parent doesn't turn it.
 */
using UnityEngine;
using System;

[Serializable]
public class ZForScreenPosition : MonoBehaviour
{
    public GameObject m_particle;
    public Quaternion m_instancePositon;

    public virtual void Awake (){
        
        m_instancePositon = transform.rotation;
        
    }
    
    public virtual void Start (){}
	
	public virtual void Update ()  
    {
        
        gameObject.transform.rotation = m_instancePositon;
        
        
        print(gameObject.transform.rotation);
        
    }
	
	public virtual void Main (){}
	
}
