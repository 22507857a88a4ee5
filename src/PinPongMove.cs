/*
 * Moves a rigidbody back and forth along v3MoveTo minus v3MoveFrom, covering that span in fTime
 * seconds; the object's own start position is used as it is. Update times each leg and reverses
 * after fTime. It then accelerates until the target speed is regained, snaps the velocity to that
 * speed and resumes timing. FixedUpdate keeps the object at local z 0 with its starting rotation.
 */
using UnityEngine;

public class PinPongMove : MonoBehaviour {

	public Vector3 v3MoveFrom;	// 移動開始座標
	public Vector3 v3MoveTo;	// 移動終了座標
	public float fTime = 1.0f;	// 移動時間秒
	public float fForce = 1.0f;	// 加速度

	private float fMaxVel;		// 最高速
    private Vector3 vDir;		// 移動方向
	private bool isForward = true;	// 進行方向
    private bool isChangeDir = false;
    private float fCountTime = 0.0f;
    private Quaternion v4Rotation;

	// Use this for initialization
	void Start () {
        v4Rotation = transform.localRotation;

		// From (0,0,0) to (4,0,0) in 2 seconds gives vDir (2,0,0) and a target speed of 2.
		vDir = ( v3MoveTo - v3MoveFrom ) / fTime;
		rigidbody.velocity = vDir;
        fMaxVel = vDir.magnitude;
	}
	
	// Update is called once per frame
	void Update () {
        // 方向転換していないときは時間を数える
        if (!isChangeDir) {
            // Timing pauses during a turnaround, so fTime measures only travel at full speed.
            fCountTime += Time.deltaTime;
        }

        // 一定時間たったら強制的に向きを変える
        if (fTime < fCountTime) {
            fCountTime = 0.0f;
            isChangeDir = true;
            isForward = !isForward;
            rigidbody.AddForce(vDir * fTime * fForce * (isForward ? 1 : -1), ForceMode.Acceleration);
        }

        //速度取得
        float speed = rigidbody.velocity.magnitude;
        //速度によって速度調整かvelocity書き換え
        if (speed < fMaxVel) {
			rigidbody.AddForce(vDir * fTime * fForce * (isForward ? 1 : -1), ForceMode.Acceleration);
        } else if (isChangeDir) {
			isChangeDir = false;
            fCountTime = 0.0f;
            rigidbody.velocity = vDir * ( isForward ? 1 : -1 );
		}
    }



    void FixedUpdate() {
    //fixedupdateでゆがみを防ぐ
         //z座標を0に
        Vector3 v3LocalPos = transform.localPosition;
        v3LocalPos.z = 0;
        transform.localPosition = v3LocalPos;

        //回転軸を変えないように
        transform.localRotation = v4Rotation;
    }


}
