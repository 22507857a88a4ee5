/*
 * Builds a vertical belt of iNumOfBlocks rigidbody blocks stacked along local y and drives every
 * child at vSpeed each physics step. Any block that passes the leading end of the original stack
 * is moved behind the trailing block, so the belt keeps cycling.
 */
using UnityEngine;

public class ConvayorY : MonoBehaviour {
	public GameObject prefabBlock;
	public float fSpace = 0.05f;
	public float fSizeX = 1.0f;
	
	public int iNumOfBlocks = 10;
	public Vector3 vSpeed = new Vector3( 0, 3, 0 );
	
	/// <summary>
	/// These hold the lowest and highest starting y positions of the stack and do not change after
	/// Start.
	/// </summary>
	float fMinPosY = 999999;
	float fMaxPosY = -999999;
	
	void Start () {
		for( int i = 0; i < iNumOfBlocks; i++ ) {
			GameObject objBlock = Instantiate( prefabBlock ) as GameObject;
			
			objBlock.transform.parent = this.transform;
			
			Vector3 scale = objBlock.transform.localScale;
			scale.x = fSizeX;
			objBlock.transform.localScale = scale;

			float fX = 0;
			// fSizeX sets only each block's width, while the stacking step uses the prefab's y
			// scale; with y scale 1 and gap 0.05, block 2 goes to y = 2.1.
			Vector3 pos = new Vector3( fX, ( objBlock.transform.localScale.y + fSpace ) * i, 0 );
			objBlock.transform.localPosition = pos;
		}
		
		// Scans every child under this object to find the stack's ends and give each child its
		// starting velocity. Every child must have a Rigidbody.
		foreach( Transform trans in this.transform ) {
			if( trans.localPosition.y < fMinPosY ) {
				fMinPosY = trans.localPosition.y;
			}
			if( fMaxPosY < trans.localPosition.y ) {
				fMaxPosY = trans.localPosition.y;
			}
			trans.rigidbody.velocity = vSpeed;
		}
	}
	
	void Update () {
	}
	
	void FixedUpdate() {
		Transform objSpace = null;
		Transform last = null;
		float fLastPosY = -999999;
		float fFirstPosY = 999999;
		
		foreach( Transform trans in this.transform ) {
			// When moving down, the trailing block is the highest one and a block is spent below
			// fMinPosY. When moving up, as by default, the trailing block is the lowest and a
			// block is spent above fMaxPosY.
			if( vSpeed.y < 0 ) {
				if( fLastPosY < trans.localPosition.y ) {
					fLastPosY = trans.localPosition.y;
					last = trans;
				}
				if( trans.localPosition.y < fMinPosY ) {
					objSpace = trans;
				}
			} else {
				if( trans.localPosition.y < fFirstPosY ) {
					fFirstPosY = trans.localPosition.y;
					last = trans;
				}
				if( fMaxPosY < trans.localPosition.y ) {
					objSpace = trans;
				}
			}
			
			// Reassigning the velocity each step holds every block at vSpeed whatever it collided
			// with.
			trans.rigidbody.velocity = vSpeed;
		}
		
		// At most one spent block is moved per step, namely the last one found. For example,
		// moving up with y scale 1 and gap 0.05 and the lowest block at -0.4, the spent block goes
		// to -1.45.
		if( objSpace != null ) {
			Vector3 pos = last.localPosition;
			if( vSpeed.y < 0 ) {
				pos.y += fSpace + last.localScale.y;
			} else {
				pos.y -= fSpace + last.localScale.y;
			}
			objSpace.localPosition = pos;
		}
	}
}
