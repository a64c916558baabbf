/*
 * Moves an actor horizontally toward another actor or a fixed point until it is within m_range,
 * using the Enter, per-frame Update and Exit steps of an action. Update returns true when
 * finished: m_isFinishedSuccess is true on arrival and false when the actor is stopped by a ledge
 * or a blockage. With a target actor the goal position is refreshed every frame; with a point it
 * stays fixed. A ledge is found by casting a vertical line just ahead of the actor against the
 * ground layer, and a blockage when the actor's position barely changes for a while.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveActorAction : ActorAction 
{

	// Use this for initialization
	public MoveActorAction ( Actor owner , Actor target , float speed , float range, bool stopWhenReachEdge ) : base(owner)
    {
		m_target = target;
		m_speed = speed;
		m_range = range;
		m_stopWhenReachEdge = stopWhenReachEdge;
    }
	
	public MoveActorAction ( Actor owner , Vector3 targetPos , float speed , float range, bool stopWhenReachEdge ) : base(owner)
    {
		m_target = null;
		m_targetPos = targetPos;
		m_speed = speed;
		m_range = range;
		m_stopWhenReachEdge = stopWhenReachEdge;
    }
	
	public override void Enter ()
	{
		m_owner.GetPhysics().SetSpeedX(0);
		// Resets the blockage baseline so that Blocked measures movement from the entry position.
		m_prePosX = m_owner.GetPhysics().GetPosition().x;
		m_blockTimer = 0;
	}
	
	// Update is called once per frame
	public override bool Update () 
	{
		if(m_target!=null)
			m_targetPos = m_target.GetPhysics().GetPosition();
		
		// Only X distance counts. Example: with range 1 and the owner at x 0, a target at x 3
		// keeps the actor moving, while a target at x 0.8 finishes.
		if(Mathf.Abs(m_targetPos.x-m_owner.GetPhysics().GetPosition().x)>m_range)
		{
			// Speed is set as a magnitude; the lines below set the direction separately.
			m_owner.GetPhysics().SetSpeedX(m_speed);
			
			var dx = m_targetPos.x-m_owner.GetPhysics().GetPosition().x;
			if(dx<0)
				m_owner.GetPhysics().SetDirectionX(-1);
			else
				m_owner.GetPhysics().SetDirectionX(1);
			
			if(m_stopWhenReachEdge)
			{
				// Because of short-circuiting, Blocked runs, and its timer advances, only when no
				// ledge was found.
				if(StepOnEdge() || Blocked())
				{
					m_owner.GetPhysics().SetSpeedX(0);
					m_isFinishedSuccess = false;
					return true;
				}
			}
			
			return false;
		}
		else
		{
			m_isFinishedSuccess = true;
			return true;
		}
	}
	
	public override void Exit ()
	{
		m_owner.GetPhysics().SetSpeedX(0);
	}
	
	public virtual bool StepOnEdge ()
	{
		// The line starts half the actor's width ahead of its centre, on the side it faces.
		m_rayStartPosition = m_owner.GetPhysics().GetPosition();
		//horizontal forward
		
		if(m_owner.GetPhysics().GetDirectionX()==1)
			m_rayStartPosition.x += m_owner.GetActorInfo().scale.x/2f;
		else	
		    m_rayStartPosition.x -= m_owner.GetActorInfo().scale.x/2f;
		
		m_rayEndPosition = m_rayStartPosition;
		
		// Start and end swap with the sign of m_gravity; either way the line spans m_rayLength,
		// centred on the actor's height.
		if(m_owner.GetPhysics().m_gravity < 0)
		{
			m_rayEndPosition.y += m_rayLength/2f;
			m_rayStartPosition.y -= m_rayLength/2f;
		}
		else
		{
			m_rayEndPosition.y -= m_rayLength/2f;
			m_rayStartPosition.y += m_rayLength/2f;
		}
		
		RaycastHit hit;
		
		// No ground hit at the point ahead counts as a ledge.
		if(!Physics.Linecast(m_rayStartPosition, m_rayEndPosition, out hit, m_groundLayer))
			return true;
		else
			return false;
	}
	
	public virtual bool Blocked()
	{
		// Example: if each frame moves less than 0.05 and more than 0.2 s accumulates, this
		// reports blocked and restarts the timer; any larger move resets the baseline instead.
		if(Mathf.Abs(m_prePosX-m_owner.GetPhysics().GetPosition().x)<m_blockDeviation)
		{
			m_blockTimer+=Time.deltaTime;
			if(m_blockTimer>m_blockMaxTime)
			{
				m_blockTimer = 0;
				return true;
			}
		}
		else
		{
			m_prePosX = m_owner.GetPhysics().GetPosition().x;
			m_blockTimer = 0;
		}
		return false;
	}
	private Vector3 m_targetPos = Vector3.zero;
	private int m_groundLayer = 8192;	//layer 13
	private Vector3 m_rayStartPosition;
	private Vector3 m_rayEndPosition;
	private float m_rayLength = 5.0f;
	private float m_speed;
	private float m_range;
	
	private float m_prePosX;
	private float m_blockDeviation = 0.05f;
	private float m_blockMaxTime = 0.2f;
	private float m_blockTimer;
	
	private Actor m_target;
	private bool m_stopWhenReachEdge;
}
