using UnityEngine;

public class MoveActor : MonoBehaviour {

    public float Gravity = 9.8f;
    private float moveDirectionY;
    private CharacterController controller;

	// Use this for initialization
	void Start () {
        // Any positive value keeps Update in the falling branch.
        this.moveDirectionY = 10.0f;
	}
    private void Awake()
    {
        controller = GetComponent<CharacterController>();
    }

	// Update is called once per frame
	void Update () {
	
        if (moveDirectionY > 0)
        {
            // Falls at Gravity units per second while moveDirectionY stays positive; moved by the
            // controller, so that landing on a floor sends OnControllerColliderHit.
            controller.Move(new Vector3(0, -(Gravity * Time.deltaTime), 0));
        }
        else
        {
            Debug.Log("moveDirectionY : " + moveDirectionY);
            controller.Move(new Vector3(0 , moveDirectionY * Time.deltaTime, 0));
        }
	}
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.moveDirection.y <= 0.01f)
        {
		    // Only steep downward moves onto floors facing up replace moveDirectionY.
		    if ( hit.moveDirection.y < -0.9f)
		    {
			    if (hit.normal.y > 0.9f)
			    {
				    moveDirectionY = hit.moveDirection.y;
			    }
		    }

            Debug.Log("moveDirectionY : " + moveDirectionY);
        }
    }
}
