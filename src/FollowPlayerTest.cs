/*
 * Copies ObjectToFollow's x and z each frame while keeping its own height.
 */
using UnityEngine;

public class FollowPlayerTest : MonoBehaviour {
    public Transform ObjectToFollow;

    void Start () {
		
	}

    void Update()
    {
        transform.position = new Vector3(ObjectToFollow.position.x, transform.position.y, ObjectToFollow.position.z);
    }
}
