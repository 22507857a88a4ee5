/*
 * Activates the linked box shooter by message when anything enters; later entries have no effect.
 */
using UnityEngine;

public class BoxShooterTrigger : MonoBehaviour {
	public GameObject boxShooter;
	
	private void OnTriggerEnter( Collider obj ) {
		Debug.Log ("OnTriggerEnter");
		boxShooter.SendMessage( "SetActive" );
	}
}
