/*
 * When GoForward is called, sets the motor torque of the single wheel collider to motorTorque.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	public float motorTorque = 10;

	public WheelCollider tire1;

	void Start () {
	
	}

	void Update () {
	}

	public void GoForward() {
		tire1.motorTorque = motorTorque;
	}
}
