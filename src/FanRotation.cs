/*
 * Turns this object about its local X axis by fDeg1Sec degrees per second, scaled by frame time.
 */
using UnityEngine;

public class FanRotation : MonoBehaviour {
    public float fDeg1Sec = 30.0f;
	
	void Start () {
		
	}
	
	void Update () {
        transform.Rotate(new Vector3(1, 0, 0), fDeg1Sec * Time.deltaTime);
	}
}
