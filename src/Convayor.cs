/*
 * Builds a belt of iNumOfBlocks rigidbody blocks along local x and drives every child at vSpeed
 * each physics step. Any block that runs past the leading end of the original row is moved behind
 * the trailing block, so the belt keeps running.
 */
using UnityEngine;

public class Convayor : MonoBehaviour {
	public GameObject prefabBlock;
	public float fSpace = 0.05f;
	public float fSizeX = 1.0f;

	public int iNumOfBlocks = 10;
	public Vector3 vSpeed = new Vector3( -3, 0, 0 );

	/// <summary>
	/// These hold the smallest and largest starting x positions of the row and do not change after
	/// Start.
	/// </summary>
	float fMinPosX = 999999;
	float fMaxPosX = -999999;

	void Start () {
		for( int i = 0; i < iNumOfBlocks; i++ ) {
			GameObject objBlock = Instantiate( prefabBlock ) as GameObject;

			objBlock.transform.parent = this.transform;
			
			Vector3 scale = objBlock.transform.localScale;
			scale.x = fSizeX;
			objBlock.transform.localScale = scale;

			// Blocks sit end to end with fSpace gaps; with width 1 and gap 0.05, block 3 goes to x
			// = 3.15.
			Vector3 pos = new Vector3(  ( objBlock.transform.localScale.x + fSpace ) * i, 0, 0 );
			objBlock.transform.localPosition = pos;
		}

		// Scans every child under this object to find the row's ends and give each child its
		// starting velocity. Every child must have a Rigidbody.
		foreach( Transform trans in this.transform ) {
			if( trans.localPosition.x < fMinPosX ) {
				fMinPosX = trans.localPosition.x;
			}
			if( fMaxPosX < trans.localPosition.x ) {
				fMaxPosX = trans.localPosition.x;
			}
			trans.rigidbody.velocity = vSpeed;
		}
	}

	void Update () {
	}

	void FixedUpdate() {
		Transform objSpace = null;
		Transform last = null;
		float fLastPosX = -999999;
		float fFirstPosX = 999999;
		
		foreach( Transform trans in this.transform ) {
			// When moving left, the trailing block has the largest x, and a block is spent once it
			// passes below fMinPosX. When moving right or standing still, both roles are mirrored.
			if( vSpeed.x < 0 ) {
				if( fLastPosX < trans.localPosition.x ) {
					fLastPosX = trans.localPosition.x;
					last = trans;
				}
				if( trans.localPosition.x < fMinPosX ) {
					objSpace = trans;
				}
			} else {
				if( trans.localPosition.x < fFirstPosX ) {
					fFirstPosX = trans.localPosition.x;
					last = trans;
				}
				if( fMaxPosX < trans.localPosition.x ) {
					objSpace = trans;
				}
			}
			 
			// Reassigning the velocity each step holds every block at vSpeed whatever it collided
			// with.
			trans.rigidbody.velocity = vSpeed;
		}

		// At most one spent block is moved per step, namely the last one found. For example,
		// moving left with width 1 and gap 0.05 and the trailing block at 9.2, the spent block
		// goes to 10.25.
		if( objSpace != null ) {
			Vector3 pos = last.localPosition;
			if( vSpeed.x < 0 ) {
				pos.x += fSpace + last.localScale.x;
			} else {
				pos.x -= fSpace + last.localScale.x;
			}
			objSpace.localPosition = pos;
		}
	}
}
