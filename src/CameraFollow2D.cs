/*
 * Each frame, places this object 3.5 right of and 0.1 below the target, keeping its own z.
 */
using UnityEngine;

public class CameraFollow2D : MonoBehaviour {

	public Transform target;
	private Transform cam;
	
	void Start()
	{
		cam = transform;
	}

	void Update () {
		cam.position = new Vector3(target.position.x + 3.5f, target.position.y - 0.1f, cam.position.z);
	}
}
