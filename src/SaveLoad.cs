/*
 * Empty MonoBehaviour; its Update and Main methods do nothing.
 */
using System;
using UnityEngine;


[System.Serializable()]
public class SaveLoad : MonoBehaviour
{
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
	
}
