/*
 * Rolls a ball with device tilt: Update turns accelerometer readings into a force on the
 * rigidbody, and LateUpdate spins the transform to match the distance travelled.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof(Rigidbody))]
public class RollABall : MonoBehaviour {
	public Vector3 tilt=Vector3.zero;
    public float speed;
    private float circ;
    private Vector3 previousPosition;
   	
	// Use this for initialization
   public virtual void Start()
    {
        circ = 2 * Mathf.PI * collider.bounds.extents.x;
        previousPosition = transform.position;
    }
	
	// Update is called once per frame
    public virtual void Update()
    {
        tilt.x = -Input.acceleration.y;
        tilt.z = Input.acceleration.x;
        rigidbody.AddForce(tilt * speed * Time.deltaTime);
    }
    public virtual void LateUpdate()
    {
        Vector3 move=transform.position-previousPosition;
        // Ground motion (x, z) becomes the rotation axis (z, 0, -x), and scaling by 360 over the
        // circumference turns the ball once for each circumference moved.
        move=new Vector3(move.z,0,-move.x);
       transform.Rotate(((move/circ)*360),Space.World);
        previousPosition = transform.position;
    }
}
