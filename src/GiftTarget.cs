/*
 * Places a collectible on the playfield and applies its effect when the GoodBit touches it.
 * RandomPosition leaves it off-screen on about 10% of calls. Otherwise it picks a spot within ±1.4
 * by ±1.8 and shows a coin (70%) or one random power-up (30%), recording which in powerupIndex.
 * OnTriggerEnter2D reads powerupIndex to choose the effect, then Hide moves the object off-screen
 * and deactivates the coin and every power-up child.
 */
using UnityEngine;

public class GiftTarget : MonoBehaviour {
	public	static	GiftTarget	instance;
	public	GameObject	coin;
	public	GameObject[]	PowerUps;
	public	AudioClip	hitSound;
	public	AudioClip	coinHitSound;
	public int	powerupIndex;
	private float	xLimit = 1.4f;
	private float yLimit = 1.8f;
	private float offscreen = 1000f;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	public void RandomPosition () {

		int random = Random.Range (0, 1000);
		if (random < 900) {
			float randomX = Random.Range (-xLimit, xLimit);
			float randomY = Random.Range (-yLimit, yLimit);
			gameObject.transform.position = new Vector2 (randomX, randomY);
			int randomPowerUp = Random.Range (0, 1000);
			if (randomPowerUp < 700) {
				powerupIndex = -1;
				coin.SetActive (true);
			} else {
				// Indices 0 to 4 match the effects in the switch below, so PowerUps must keep that
				// order; any further entry reaches the default case and is only hidden.
				powerupIndex = Random.Range (0, PowerUps.Length);
				PowerUps[powerupIndex].SetActive (true);
			}
		} else {
			// In this case only x moves far away and y stays, and powerupIndex keeps its value
			// from the last placement.
			gameObject.transform.position = new Vector2 (offscreen, gameObject.transform.position.y);
		}
	}

	public void ResetPowerUps () {
		coin.SetActive (false);
		for (int i = 0; i < PowerUps.Length; i++) {
			PowerUps[i].SetActive(false);
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
		// Only the GoodBit tag counts; other colliders trigger nothing.
		if (other.gameObject.tag == "GoodBit") {
			switch (powerupIndex) {
				case -1:

                    if (GameController.instance.isAudioEnabled == 1 && coinHitSound) {
                        audio.PlayOneShot(coinHitSound);
                    }
                    GameController.instance.AddCoin (1);
					break;
				case 0:
                    if (GameController.instance.isAudioEnabled == 1 && hitSound) {
                        audio.PlayOneShot(hitSound);
                    }
                    StartCoroutine (GameController.instance.SkipLevelPowerUp());
					break;
				case 1:
                    if (GameController.instance.isAudioEnabled == 1 && hitSound)
                    {
                        audio.PlayOneShot(hitSound);
                    }
                    GameController.instance.BitCutter();
					break;
				case 2:
                    if (GameController.instance.isAudioEnabled == 1 && hitSound)
                    {
                        audio.PlayOneShot(hitSound);
                    }
                    GameController.instance.AddLife();
					break;
				case 3:
                    if (GameController.instance.isAudioEnabled == 1 && hitSound)
                    {
                        audio.PlayOneShot(hitSound);
                    }
                    Gift.instance.MakeGoodbitUnbreakableThisRound();
					break;
				case 4:
                    if (GameController.instance.isAudioEnabled == 1 && hitSound)
                    {
                        audio.PlayOneShot(hitSound);
                    }
                    // GiftTouched runs as a coroutine on this component, so it keeps running after
                    // Hide moves the object away.
                    StartCoroutine (Gift.instance.GiftTouched());
					break;
				default:
					break;
			}
			Hide();
		}
	}
	public void Hide () {
		gameObject.transform.position = new Vector2 (offscreen, offscreen);
		ResetPowerUps ();
	}
}
