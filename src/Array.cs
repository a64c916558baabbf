/*
 * A projectile that, when m_dieWhenBeAttacked is set, deletes itself as soon as it is dead instead
 * of updating.
 */
using UnityEngine;

public class Array : Projectile
{
    public bool m_dieWhenBeAttacked = true;

    public override void Update()
    {
        if ( m_dieWhenBeAttacked && IsDead() )
        {
            Delete();
        }
        else
            base.Update();
    }
}
