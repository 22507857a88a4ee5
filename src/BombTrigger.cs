/*
 * Explodes the linked bomb on its first collision and ignores every collision after isExploded
 * becomes true.
 */
using UnityEngine;

public class BombTrigger : MonoBehaviour {
	public Bomb bomb;

	void Start () {
	}

	void Update () {
	}

	private void OnCollisionEnter( Collision collision ) {
		if( !bomb.isExploded ) {
			bomb.Explode();
		}
	}
}
