/*
 * Starts the linked DeathTimer countdown with startCount on the first collision of any object;
 * isSwitchOn then stays true, so later collisions only log and never restart it.
 */
using UnityEngine;

public class DeathSwitch : MonoBehaviour {
    public DeathTimer deathTimer;   // DeathTimerスクリプトの参照
    private bool isSwitchOn = false;    // スイッチが入っているかどうか
    public int startCount = 30;     // DeathTimerをスタートする時に渡す初期化カウント

	void Start () {
		
	}
	
	void Update () {
		
	}
    
    // オブジェクトが衝突した時の処理
    // DeathTimerコンポーネントのStartCountDown()メソッドを呼ぶ
    void OnCollisionEnter(Collision collision) {
        Debug.Log("XXXXXXXX:" + collision.gameObject.name);

        if ( isSwitchOn == false ) {
            isSwitchOn = true;
            deathTimer.StartCountDown(startCount); 
	    }
    }




}
