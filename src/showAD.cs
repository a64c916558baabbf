/*
 * A Page that, on Start, reaches the current Android activity through Unity's Java bridge and
 * calls its ShowAdv method.
 */
using System;
using UnityEngine;

[Serializable]
public class showAD : Page
{
    public AndroidJavaClass javaClass;
    public AndroidJavaObject ObjectClass;
    public string Systemtime;

    public override void Start()
    {
        javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ObjectClass = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
        // The activity object is passed as the single argument to its own ShowAdv Java method.
        ObjectClass.Call("ShowAdv", ObjectClass);
    }
}
