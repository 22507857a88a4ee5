using UnityEngine;

public class RotatingMove : MonoBehaviour {

	public float fDeg1Sec = 30.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 v3LocalAngle = transform.localEulerAngles;
		// Adds fDeg1Sec degrees per second to local Z. At 30 a full turn takes 12 seconds.
		v3LocalAngle.z += fDeg1Sec * Time.deltaTime;
		transform.localEulerAngles = v3LocalAngle;
	}
}
