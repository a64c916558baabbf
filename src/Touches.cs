/*
 * Joystick input helpers: an auto-repeat timer that fires while a stick is deflected, half-way
 * threshold tests on an axis, and a platform check that is true on Android.
 */
using UnityEngine;

[System.Serializable]
public class ButtenPressTime
{
    public float m_delayTime = 0;
}

public class InputBase : MonoBehaviour
{
    public virtual bool DelayTime( ButtenPressTime time, object delayTime )
    {
        if ( Input.GetAxis( EInputStringName.JoystickX.ToString() ) != 0
            || Input.GetAxis( EInputStringName.JoystickY.ToString() ) != 0 )
        {
            // This is a fixed step per call, not frame time, so the repeat rate depends on how
            // often the method is called. Releasing the stick leaves the counter where it was.
            // Example: with delayTime 0.09 and the counter at 0, the first call fires and reloads
            // 0.09, and roughly five more calls fire again.
            time.m_delayTime -= 0.018f;
            if ( time.m_delayTime <= 0 )
            {
                time.m_delayTime = System.Convert.ToSingle( delayTime );
                return true;
            }
        }
        return false;
    }

    public virtual bool GetInputJoystickNameNegative(string name, float buffer)
    {
        // True only when the axis is past -0.5; the positive test below mirrors this at 0.5.
        return ( Input.GetAxis( name ) < -0.5f ? true : false );
    }

    public virtual bool GetInputJoystickNamePositive(string name, float buffer)
    {
        return ( Input.GetAxis( name ) > 0.5f ? true : false );
    }

    public virtual bool IsTclPlatform()
    {
        return Application.platform == RuntimePlatform.Android;
    }
}
