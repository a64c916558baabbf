using UnityEngine;

[System.Serializable]
public class SmoothFollow2D: MonoBehaviour {
 	// Follows the target, but without rotation.
 	// The position is interpolated over time. The desired lag is user defined.
 	
 	
 	
 	// The target we are following
 	public Transform target;
 	public float smoothTime  = 0.3f;

 	
 	private Transform thisTransform;
    private Vector2 velocity;
    public virtual void Start() {
 		thisTransform = transform;

    }
 public virtual void Update () {
        // Each axis keeps its own damping velocity across frames. Z is never changed, so the
        // camera keeps its depth.
        float newX= Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref velocity.x, smoothTime);
        Vector3 _position =thisTransform.position;
        _position.x =newX;
        thisTransform.position=_position;


        // Reads the position again so the x just written is kept.
        float newY = Mathf.SmoothDamp(thisTransform.position.y, target.position.y, ref velocity.y, smoothTime);
        Vector3 _position2=thisTransform.position;
       _position2.y=newY;
        thisTransform.position=_position2;

    }
}
