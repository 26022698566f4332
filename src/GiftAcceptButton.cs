/*
 * On a touch, sends the configured method name to giftObject through SendMessage, passing
 * amountArgument only when it is positive.
 */
using UnityEngine;

public class GiftAcceptButton : MonoBehaviour {
	public GameObject giftObject;
	public string function;
	public int amountArgument;
	public AudioClip buttonSound;

	// Use this for initialization
	void Start () {
		if (function == string.Empty) { Debug.Log ("Please enter a funtion name for: " + gameObject.name); }
	}

	void onBegan () {
		if (function != string.Empty) {
			GameController.instance.PlayButtonUp();
			// A zero or negative amount sends the message with no argument.
			if (amountArgument > 0) {
				giftObject.SendMessage(function, amountArgument, SendMessageOptions.DontRequireReceiver);
			} else {
				giftObject.SendMessage(function, SendMessageOptions.DontRequireReceiver);
			}
        }
	}
}
