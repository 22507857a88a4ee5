using UnityEngine;

/// <summary>
/// At start, sets this object's UILabel to the Japanese text when the system language is Japanese
/// and to the English text otherwise. An empty entry leaves the label's existing text, and a
/// missing UILabel is only logged.
/// </summary>
public class TextLocalizer : MonoBehaviour {
    [SerializeField] private string sEnglish = string.Empty;
    [SerializeField] private string sJapanese = string.Empty;

    // Use this for initialization
    void Start() {
        UILabel txt = GetComponent<UILabel>();
        if (txt != null) {
            if (Application.systemLanguage == SystemLanguage.Japanese) {
                if (sJapanese != string.Empty) {
                    txt.text = sJapanese;
                }
            } else {
                if (sEnglish != string.Empty) {
                    txt.text = sEnglish;
                }
            }
        } else {
            Debug.Log("txt is null");
        }

    }

}
