/*
 * Shows objHidden when anything enters this trigger, and does nothing if objHidden is unassigned.
 */
using UnityEngine;

public class BlockAppearTrigger : MonoBehaviour {
	public GameObject objHidden;

	void Start () {
	}

	void Update () {
	}

	private void OnTriggerEnter( Collider obj ) {
		if( objHidden != null ) {
			objHidden.SetActive( true );
		}
	}
}
