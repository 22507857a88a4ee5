/*
 * Enables the referenced PinPongMove half a second after any collider enters this trigger, but
 * only if the script is disabled at the moment of entry.
 */
using UnityEngine;
using System.Collections;

public class MoveTrigger : MonoBehaviour
{
    // Inspectorから設定
    public PinPongMove pingpon;	// 往復移動スクリプト

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider obj)
    {
        if ( !pingpon.enabled ) {
            StartCoroutine(EnableScript( 0.5f ));
        } 

    }
 
    private IEnumerator EnableScript( float waitTime )
    {
        yield return new WaitForSeconds( waitTime);

        pingpon.enabled = true;
    }


}
