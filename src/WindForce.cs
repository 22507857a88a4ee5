using UnityEngine;

public class WindForce : MonoBehaviour {
	public float coefficient;
	public Vector3 velocity;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay (Collider outer){		
		if (!outer.isTrigger && outer.gameObject.rigidbody){
			Vector3 v = velocity - outer.rigidbody.velocity;
			// Force grows with the speed gap, so a body moving at the wind's velocity feels none.
			outer.rigidbody.AddForce(coefficient * v);
		}
	}
}
