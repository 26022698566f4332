/*
 * Runs the gift prompt: GiftTouched pauses for a prompt, waits one real-time second, hides the
 * gift target and shows one random prize. The handlers below act on the player's choice, and most
 * close the prompt through Reset. Reset hides the prize recorded in randomPrize and resumes play
 * unless the game is in PrePlay.
 */
using UnityEngine;
using System.Collections;

public class Gift : MonoBehaviour {
	public static Gift instance;

	public GameObject[]	Prizes;

	private int randomPrize;
	private int randomMessage;
	// Use this for initialization
	void Awake () {
		instance = this;
	}

	public IEnumerator GiftTouched () {
		GameController.instance.PauseForPrompt();
		// Real time keeps counting when Time.timeScale is zero, unlike WaitForSeconds, so the
		// one-second wait still ends if the prompt pause stops scaled time.
		float	realTime = Time.realtimeSinceStartup;
		float counter = Time.realtimeSinceStartup - realTime;
		while (counter < 1f) {
			counter = Time.realtimeSinceStartup - realTime;
			yield return null;
		}
		GiftTarget.instance.Hide();
		GetNextPrize ();
	}
	
	void GetNextPrize() {
		// Integer Random.Range excludes its upper bound, so the index runs from 0 to Prizes.Length
		// - 1.
		randomPrize = Random.Range(0, Prizes.Length);
		Prizes[randomPrize].SetActive(true);
	}

	public void MakeGoodbitUnbreakableThisRound () {
		BitController bitController = GameObject.Find ("GoodBit").GetComponent<BitController>();
		bitController.PermanentUnbreakable();
		Reset ();
}

	public void DestroyHalfWhiteBits () {
		StartCoroutine (GameController.instance.DestroyFiftyPercent());
	}

	void DestroyAllBits () {
        Prizes[randomPrize].SetActive(false);
        GameController.instance.ResumeWithoutCountDown();
        StartCoroutine(GameController.instance.DestroyAllBits());

	}

	public void SkipLevel() {
        GameController.instance.SkipLevel();
	}

	public void AddLife() {
		// Five lives is the cap; at five no life is added, but the prompt still closes.
		if (GameController.instance.lives < 5) {
			GameController.instance.AddLife ();
		}
        Reset();
    }

	void AddCoin (int coins) {
		GameController.instance.AddCoin (coins);
		Reset ();
	}

	void AcceptDeal () {
		Prizes[randomPrize].SetActive(false);
		GameController.instance.PauseGame ();
	}

	void EmptyAcceptGift () {
		Reset ();
	}

	void DeclineGift () {
		GameController.instance.PlayButtonUp();
		Reset ();
	}

	void Reset () {
		if (GameController.instance.gameState != GameController.GameState.PrePlay) {
			Prizes[randomPrize].SetActive(false);
			GameController.instance.ResumeFromPrompt();
		}
	}

    public void PurchaseSuccessful() {
        if (GameController.instance.screenState != GameController.ScreenState.SettingsActive) {
            Reset();
        }
    }
}
