/*
 * Once activated, spawns a block at this object's origin every intervalSec seconds and keeps at
 * most maxBlocks by destroying the oldest.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxShooter : MonoBehaviour {
	public GameObject prefabBlock;
	public int maxBlocks = 10;
	public float intervalSec = 5;

	private bool isActive = false;
	private float fCountTime = 0;
	/// <summary>
	/// Blocks are appended as they spawn, so index 0 always holds the oldest.
	/// </summary>
	private List<GameObject> listBlocks;

	void Start () {
		listBlocks = new List<GameObject>();
	}

	void Update () {
		if( !isActive ) {
			return;
		}

		fCountTime += Time.deltaTime;
		// The counter resets to zero instead of subtracting, so any time past the interval is
		// dropped.
		if( intervalSec < fCountTime ) {
			fCountTime = 0;

			if( maxBlocks <= listBlocks.Count ) {
				GameObject obj = listBlocks[0];
				Destroy( obj );
				listBlocks.RemoveAt(0);
			}

			GameObject objBlock = Instantiate( prefabBlock ) as GameObject;
			objBlock.transform.parent = this.transform;
			objBlock.transform.localPosition = Vector3.zero;
			listBlocks.Add( objBlock );
		}
	}

	public void SetActive() {
		if( isActive ) {
			return;
		}
		isActive = true;

		// The counter starts just under the interval, so the first block appears about 0.1 seconds
		// after activation. Repeated calls do not restart it.
		fCountTime = intervalSec - 0.1f;
	}
}
