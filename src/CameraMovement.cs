/*
 * Slides the camera toward targetPos at two units per second while isMoving is set, and clears the
 * flag once both x and y match the target.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {
	public bool isMoving = false;
	public Vector3 targetPos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isMoving)
        {
            if(transform.position.x != targetPos.x || transform.position.y != targetPos.y)
            {    if (targetPos.x >= 12 && targetPos.x <= 27 && targetPos.y >= 7 && targetPos.y <= 22)
                {
                        // Movement happens only while the target lies within x 12 to 27 and y 7 to
                        // 22. A target outside that box leaves the camera still and isMoving true.
                        transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * 2 );
                }
            }
            else if(transform.position.x == targetPos.x)
            {
                if (transform.position.y == targetPos.y)
                    isMoving = false;
            }
        }
	}
}
