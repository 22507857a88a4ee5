/*
 * Each time a non-coin object enters, toggles the car step between opening and closing. Any entry
 * within two seconds of the last toggle is ignored.
 */
using UnityEngine;

public class CarOpenCloseSwitch : MonoBehaviour {

	public CarStepOpenClose carStepOC;

	void Start () {
	}

	/// <summary>
	/// This starts at zero, so the switch also ignores entries for the first two seconds.
	/// </summary>
	private float noreactiveTime = 0;
	private bool isSwitchOn = true;

	void Update () {
		noreactiveTime += Time.deltaTime;

	}

	private void OnTriggerEnter( Collider obj ) {
		if( noreactiveTime < 2 ) {
			return;
		}
		if( obj.tag == "Coin" ) {
			return;
		}

		Debug.Log( "XXXXXXXX:" + obj.gameObject.name );


		// isSwitchOn starts true, so the first toggle closes the step.
		isSwitchOn = !isSwitchOn;
		if( isSwitchOn ) {
			carStepOC.OpenStep();
		} else {
			carStepOC.CloseStep();
		}
		noreactiveTime = 0;
	}
}
