/*
 * Action bound to one actor, held in a protected field for derived classes.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ActorAction : ActionBase
{
	protected Actor m_owner;
	public ActorAction(Actor owner)
	{
		m_owner = owner;
	}
}
