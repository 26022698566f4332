/*
 * Works like a touch button but finds its receiver by name at Start with GameObject.Find. That
 * call finds only active objects, so the target must be active in the scene at that point.
 */
using UnityEngine;

public class TouchButtonNew : MonoBehaviour {
	public	string		messageReceiver;
	public	string		message;
	public	AudioClip	buttonSound;
	private GameObject _messageReceiver;
		
	// Use this for initialization
	void Start () {
		_messageReceiver = GameObject.Find (messageReceiver);
		if (!_messageReceiver)	{ Debug.Log ("Please select button trigger object for: " + gameObject.name); }
	}
	
	void onBegan ()
	{
		if (message != string.Empty) {
			if (GameController.instance.AudioSetting == 1 && buttonSound) {
				audio.PlayOneShot(buttonSound);
			}
			_messageReceiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
