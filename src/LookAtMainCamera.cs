/*
 * Turns this object every frame to face the scene manager's main camera.
 */
using UnityEngine;

public class LookAtMainCamera : MonoBehaviour
{
    public virtual void Update()
    {
        transform.LookAt( SceneManager.Singleton().GetMainCamera().transform.position );
    }
}
