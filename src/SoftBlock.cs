using UnityEngine;

public class SoftBlock : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void FixedUpdate() {
        //fixedupdateでゆがみを防ぐ
        //z座標を0に
        Vector3 v3LocalPos = transform.localPosition;
        // Local z is reset to 0 each physics step to keep the block in the play plane.
        v3LocalPos.z = 0;
        transform.localPosition = v3LocalPos;

    }
}
