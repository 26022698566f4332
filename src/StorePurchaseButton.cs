/*
 * An upgrade shop button. index is the current upgrade step and is saved in PlayerPrefs under the
 * object's name plus "index". A touch with enough coins deducts upgradeCost[index], advances index
 * unless the item is consumable, sends the new currentValue to buttonTriggerObject, logs an
 * analytics event and refreshes the texts. With too few coins it plays failedButtonSound.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class StorePurchaseButton : MonoBehaviour {
	public	GameObject	buttonTriggerObject;
	public	string		message;
	public	AudioClip	buttonSound;
	public	AudioClip	failedButtonSound;
	public	bool		consumable;
	public	int[]		upgradeCost;
	public	int[]		currentValue;
	public	TextMesh	costText;
	public	TextMesh	currentValueText;
	public	TextMesh	newValueText;
	public	TextMesh	upgradeCountText;
	public	int			index;
	
	// Use this for initialization
	void Start () {
		if (!buttonTriggerObject)	{ Debug.Log ("Please select button trigger object for: " + gameObject.name); }
		if (PlayerPrefs.HasKey (gameObject.name + "index")) {
			index = PlayerPrefs.GetInt (gameObject.name + "index");
		} else {
			PlayerPrefs.SetInt (gameObject.name + "index", index);
		}
		UpdateTexts ();
	}
	
	void onBegan ()
	{
		if (message != string.Empty) {
			if (GameController.instance.coins >= upgradeCost[index]) {
				// A non-consumable at its last step is not bought even with enough coins, so index
				// stops at currentValue.Length - 1.
				if (index < currentValue.Length - 1 || consumable) {
                    if (GameController.instance.AudioSetting == 1 && buttonSound) {
                        audio.PlayOneShot(buttonSound);
                    }

					GameController.instance.RemoveCoin(upgradeCost[index]);
					if (!consumable) { index += 1; }
					// index has already advanced, so the receiver gets the value just bought: with
					// index 1 before the purchase, currentValue[2] is sent.
					buttonTriggerObject.SendMessage (message, currentValue[index], SendMessageOptions.DontRequireReceiver);
					string eventName = "UpgradePurchased";
					var eventData = new System.Collections.Generic.Dictionary<string, object>();
					eventData.Add ("Name", message);
					eventData.Add ("Level", currentValue[index]);
					UnityAnalytics.CustomEvent (eventName, eventData);
						}
				PlayerPrefs.SetInt (gameObject.name + "index", index);
				UpdateTexts ();
			} else {
                if (GameController.instance.AudioSetting == 1 && failedButtonSound)
                {
                    audio.PlayOneShot(failedButtonSound);
                }
            }
		}
	}
	
	void UpdateTexts () {
		currentValueText.text = currentValue[index].ToString ();
		// Shows steps taken against the last index: with four values and index 1 the text reads "(
		// 1 of 3 )".
		upgradeCountText.text = "( " + index + " of " + (currentValue.Length - 1) + " )";
		if (consumable) {
			costText.text = upgradeCost[0].ToString();
		} else if (index < currentValue.Length - 1) {
			newValueText.text = currentValue[index + 1].ToString();
			costText.text = upgradeCost[index].ToString();
		} else {
			newValueText.text = "Max";
			costText.text = "N/A";
		}
	}
}
