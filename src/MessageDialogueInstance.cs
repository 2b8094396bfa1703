/*
 * A message dialogue that shows localized text and can run a retry callback when dismissed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageDialogueInstance : MonoBehaviour {
	public delegate void CallBack();

	public Text messageText;

	private CallBack retryCallBack;

	public void Show(string message, CallBack retryCallBack){
		messageText.text = LanguageLocalize.Get (message);
		this.retryCallBack = retryCallBack;
		gameObject.SetActive (true);
	}

	public void OnRetryButtonClick(){
		// Hides itself before calling back, so a retry that fails again can reopen the dialogue. A
		// null callback only closes it.
		gameObject.SetActive (false);
		if (retryCallBack != null) {
			retryCallBack ();
		}
	}
}
