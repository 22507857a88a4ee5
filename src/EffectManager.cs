using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the effect (a ParticleSystem) under its object.
/// </summary>
public class EffectManager : MonoBehaviour
{
	public void PlayAnimation( float fDelay )
	{
		StartCoroutine( PlayAfter( fDelay ) );
	}

	IEnumerator PlayAfter( float fDelay )
	{
		yield return new WaitForSeconds( fDelay );

		ParticleSystem p = GetComponentInChildren<ParticleSystem>();
		p.Play();
	}
}
