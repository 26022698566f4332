/*
 * On a touch, sends message by name to buttonTriggerObject, playing buttonSound first when
 * AudioSetting is 1. An empty message does nothing, and DontRequireReceiver lets a name with no
 * matching method pass without error.
 */
using UnityEngine;

public class TouchButton : MonoBehaviour {

	public	GameObject	buttonTriggerObject;
	public	string		message;
	public	AudioClip	buttonSound;
	
	// Use this for initialization
	void Start () {
		if (!buttonTriggerObject)	{ Debug.Log ("Please select button trigger object for: " + gameObject.name); }
	}
	
	void onBegan ()
	{
		if (message != string.Empty) {
            if (GameController.instance.AudioSetting == 1 && buttonSound) {
                audio.PlayOneShot(buttonSound);
            }
			buttonTriggerObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
