/*
 * Rotates this object about pointCenter on the z axis until its local z angle reaches a stop
 * range. CloseStep and OpenStep choose the direction, and the later call wins.
 */
using UnityEngine;

public class CarStepOpenClose : MonoBehaviour {
	public Transform pointCenter;

	public bool flagClosing = false;
	public bool flagOpening = false;

	public float angleClose = 270.0f;
	public float angleOpen = 32.0f;
	public float anglePerSec = 30f;

	void Start () {
	}

	void Update () {
		if( flagClosing ) {
			// Closing turns clockwise from about 32 degrees, wraps past 0 to 359, and stops just
			// below 270. The +5 keeps an open step resting just above 32 from already counting as
			// closed.
			if( angleOpen + 5 < transform.localEulerAngles.z && transform.localEulerAngles.z < angleClose ) {
				flagClosing = false;
			} else {
				transform.RotateAround( pointCenter.position, new Vector3( 0.0f, 0.0f, -1.0f ), anglePerSec * Time.deltaTime );
			}

		} else if( flagOpening ) {
			// Opening turns the other way, from just under 270 up through 360, and stops just
			// above 32. The -5 keeps the closed resting angle outside this stop range.
			if( angleOpen < transform.localEulerAngles.z && transform.localEulerAngles.z < angleClose - 5 ) {
				flagOpening = false;
			} else {
				transform.RotateAround( pointCenter.position, new Vector3( 0.0f, 0.0f, 1.0f ), anglePerSec * Time.deltaTime );
			}
		}


	}

	public void CloseStep() {
		flagClosing = true;
		flagOpening = false;
	}

	public void OpenStep() {
		flagClosing = false;
		flagOpening = true;
	}
}
