/*
 * Keeps a separate particle object on the bomb until it explodes. Exploding pushes every rigidbody
 * within fColliderRadius outward, hides the bomb, plays a sound and starts the particles.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	public GameObject objParticle;
	public float fColliderRadius = 10;
	public bool isExploded = false;
	public float fForce = 1200;
	public float fRadius = 15;
	public float fUpwards = 3;

	void Start () {
	}

	void Update () {
		if( !isExploded ) {
			// Keeps the particle object on the bomb so the effect starts where the bomb went off.
			objParticle.transform.position = gameObject.transform.position;
		}
	}

	public void Explode() {
		Debug.Log( "Bomb" );

		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, fColliderRadius);

		foreach (Collider hit in colliders) {
			if (hit && hit.rigidbody) {
				hit.rigidbody.AddExplosionForce( fForce, explosionPos, fRadius, fUpwards);
			}
		}

		gameObject.SetActive( false );
		SoundManager.Instance.PlaySE( SEI._bomb );
		// Once this flag is set, Update stops moving the particles and BombTrigger no longer calls
		// Explode.
		isExploded = true;

		objParticle.SetActive( true );
		ParticleSystem p = objParticle.GetComponentInChildren<ParticleSystem>();
		p.Play();
	}
}
