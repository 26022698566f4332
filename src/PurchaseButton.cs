/*
 * On a touch, plays buttonSound through this object's AudioSource when GameController's
 * isAudioEnabled is 1 and a clip is set.
 */
using UnityEngine;

public class PurchaseButton : MonoBehaviour {
	public enum	PurchaseType { Silver = 0, Gold = 1, Platinum = 2};
	public	PurchaseType	purchaseType;
	public	int				numberOfCoins;
	public	AudioClip		buttonSound;
	void onBegan ()
	{
        if (GameController.instance.isAudioEnabled == 1 && buttonSound) {
            audio.PlayOneShot(buttonSound);
            }
		}
}
