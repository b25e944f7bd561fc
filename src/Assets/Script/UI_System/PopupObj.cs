/*
 * Builds a popup from child objects found by fixed paths. Setup caches the Animator, the three
 * buttons and the message Text, hooks every button to Close plus an optional caller action, and
 * shows either the confirm/cancel pair or the single OK button. Close plays the out animation and
 * strips every listener, so the buttons carry no actions after the first click. Destroy removes
 * the whole GameObject and is separate from Close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PopupObj : MonoBehaviour
{
	const string ANIM_TRIGGER_OUT = "toOut";

	const string BTN_CONFIRMED_PATH = "Popup/Popup_Confirm_Btn";
	const string BTN_CANCEL_PATH = "Popup/Popup_Cancel_Btn";
	const string BTN_OK_PATH = "Popup/Popup_Ok_Btn";
	const string POPUP_MSG_PATH = "Popup/Popup_Msg";

	Animator _anim;
	Button _btnComfirmed;
	Button _btnCancel;
	Button _btnOK;
	Text _popupMsg;

	public void Setup (ePopupType popupType, string msg, UnityAction confirm = null, UnityAction cancel = null, UnityAction ok = null)
	{
		_anim = GetComponent<Animator> ();
		// transform.Find returns null for a path that does not exist, so each child must sit at
		// exactly these paths or GetComponent throws.
		_btnComfirmed = transform.Find (BTN_CONFIRMED_PATH).GetComponent <Button> ();
		_btnCancel = transform.Find (BTN_CANCEL_PATH).GetComponent <Button> ();
		_btnOK = transform.Find (BTN_OK_PATH).GetComponent <Button> ();
		_popupMsg = transform.Find (POPUP_MSG_PATH).GetComponent <Text> ();
		// Close is registered on each button before the caller's action.
		_btnComfirmed.onClick.AddListener (Close);
		_btnCancel.onClick.AddListener (Close);
		_btnOK.onClick.AddListener (Close);

		if (confirm != null)
			_btnComfirmed.onClick.AddListener (confirm);
		if (cancel != null)
			_btnCancel.onClick.AddListener (cancel);
		if (ok != null)
			_btnOK.onClick.AddListener (ok);

		// Any type other than CONFIRM shows only the OK button.
		if (popupType == ePopupType.CONFIRM) {
			_btnComfirmed.gameObject.SetActive (true);
			_btnCancel.gameObject.SetActive (true);
			_btnOK.gameObject.SetActive (false);
		} else {
			_btnComfirmed.gameObject.SetActive (false);
			_btnCancel.gameObject.SetActive (false);
			_btnOK.gameObject.SetActive (true);
		}

		_popupMsg.text = msg;
	}

	void Close ()
	{
		_anim.SetTrigger (ANIM_TRIGGER_OUT);
		_btnComfirmed.onClick.RemoveAllListeners ();
		_btnCancel.onClick.RemoveAllListeners ();
		_btnOK.onClick.RemoveAllListeners ();
	}

	public void Destroy ()
	{
		Destroy (gameObject);
	}
}
