/*
 * Lazily finds a scene instance of T with FindObjectOfType and caches it per T; while none exists,
 * each access searches again, logs an error and returns null.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
    //T型のstatic変数instanceを宣言
    private static T instance;

    public static T Instance {
        get {
            //もしinstanceの中身がなかったら代入
            if (instance == null) {
                //シーン上からT型のオブジェクトを探し、代入します
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null) {
                    Debug.LogError(typeof(T) + "is nothing");
                }
            }

            return instance;
        }
    }
}
