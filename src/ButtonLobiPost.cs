/*
 * A button that shows a localized share label and, when clicked, asks a target object to run
 * PresentLobiPost by message.
 */
using UnityEngine;

public class ButtonLobiPost : MonoBehaviour {
	public UILabel lblShare;
	public GameObject objSendMessageTargetForPostMethod;

	void Start() {
		lblShare.text = DataManager.Instance.LocalStr("REC_SHARE");
	}

	void Update() {
	
	}

	public void OnClick() {
		// If no target is assigned, a click does nothing.
		if( objSendMessageTargetForPostMethod == null ) {
			return;
		}
		objSendMessageTargetForPostMethod.SendMessage( "PresentLobiPost" );
	}
}
