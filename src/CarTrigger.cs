using UnityEngine;

public class CarTrigger : MonoBehaviour {
	public Car objCar;

	void Start () {
	}

	void Update () {
	}

	/// <summary>
	/// Starts the car on any entry; does nothing when it is unassigned.
	/// </summary>
	private void OnTriggerEnter( Collider obj ) {
		if( objCar != null ) {
			objCar.GoForward();
		}
	}
}
