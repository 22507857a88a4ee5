/*
 * Collects coins the bike touches by playing a pickup sound, adding score to the root
 * Motorcycle_Controller, and hiding the coin before its child effect plays.
 */
using UnityEngine;

public class BikeTrigger : MonoBehaviour {
	void Start () {
	}

	void Update () {
	}

	private void OnTriggerEnter( Collider obj ) {
		if( obj.gameObject.tag == "Coin" ) {
			GetCoin (obj.gameObject );
		}
	}

	public void GetCoin( GameObject objCoin ) {
		SoundManager.Instance.PlaySE( SEI._pikupcoin );

		Motorcycle_Controller mc = transform.root.GetComponent<Motorcycle_Controller>();

		// Only a coin named exactly CoinBig scores 100; every other Coin-tagged object scores 10.
		if( objCoin.name == "CoinBig" ) {
			mc.AddScore( 100 );
		} else {
			mc.AddScore( 10 );
		}
		// Turning off the renderer and collider keeps the coin alive for its effect and stops it
		// from triggering again.
		objCoin.renderer.enabled = false;
		objCoin.collider.enabled = false;

		EffectManager em = objCoin.GetComponentInChildren<EffectManager>();
		em.PlayAnimation( 0f );
	}
}
