/*
 * Destroys whatever object's collider enters this trigger, regardless of its tag.
 */
using UnityEngine;

public class BallDeleteTrigger : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
	}

	private void OnTriggerEnter( Collider obj ) {
		Destroy( obj.gameObject );
	}
}
