/*
 * Tiles copies of the sky prefab into an iNumOfX by iNumOfY grid at startup, fSize apart from
 * (fMinX, fMinY), parented under this object.
 */
using UnityEngine;

public class BGTexture : MonoBehaviour {

	public GameObject prefabSky;

	public float fMinX;
	public float fMinY;
	public int iNumOfX;
	public int iNumOfY;
	public float fSize = 10.24f;


	// Use this for initialization
	void Start() {
		for( int k = 0; k < iNumOfY; k++ ) {
			for( int i = 0; i < iNumOfX; i++ ) {
				GameObject objSky = Instantiate( prefabSky ) as GameObject;
				// Every tile sits at depth 20; for example i=2 and k=1 with the default size lands
				// at (fMinX+20.48, fMinY+10.24).
				Vector3 v = new Vector3( fMinX + i * fSize, fMinY + k * fSize, 20.0f );
				objSky.transform.position = v;
				objSky.transform.parent = this.transform;
			}
		}

	}

	// Update is called once per frame
	void Update() {

	}
}
