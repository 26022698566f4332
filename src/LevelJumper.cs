/*
 * Debug level jump. Each keypad digit is appended to levelCode and starts or extends a one-second
 * window. When the window ends with no new digit, the collected number becomes GameController's
 * level and StartLevel runs. Update handles the keys, Countdown owns the timer, and levelCode is
 * cleared after each attempt.
 */
using UnityEngine;
using System.Collections;

public class LevelJumper : MonoBehaviour {
	public string levelCode;
	public float	timer;

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Keypad0)) { 
			levelCode += "0";
			// While a Countdown runs, timer is positive and is simply reset to 1, so another press
			// inside the window does not start a second coroutine.
			if (timer > 0) { timer = 1 ; } else { StartCoroutine ("Countdown"); }
		}
		if (Input.GetKeyDown(KeyCode.Keypad1)) { 
			levelCode += "1";
			if (timer > 0) { timer = 1 ; } else { StartCoroutine ("Countdown"); }
		}
		if (Input.GetKeyDown(KeyCode.Keypad2)) { 
			levelCode += "2";
			if (timer > 0) { timer = 1 ; } else { StartCoroutine ("Countdown"); }
		}
		if (Input.GetKeyDown(KeyCode.Keypad3)) { 
			levelCode += "3";
			if (timer > 0) { timer = 1 ; } else { StartCoroutine ("Countdown"); }
		}
		if (Input.GetKeyDown(KeyCode.Keypad4)) { 
			levelCode += "4";
			if (timer > 0) { timer = 1 ; } else { StartCoroutine ("Countdown"); }
		}
		if (Input.GetKeyDown(KeyCode.Keypad5)) { 
			levelCode += "5";
			if (timer > 0) { timer = 1 ; } else { StartCoroutine ("Countdown"); }
		}
		if (Input.GetKeyDown(KeyCode.Keypad6)) { 
			levelCode += "6";
			if (timer > 0) { timer = 1 ; } else { StartCoroutine ("Countdown"); }
		}
		if (Input.GetKeyDown(KeyCode.Keypad7)) { 
			levelCode += "7";
			if (timer > 0) { timer = 1 ; } else { StartCoroutine ("Countdown"); }
		}
		if (Input.GetKeyDown(KeyCode.Keypad8)) { 
			levelCode += "8";
			if (timer > 0) { timer = 1 ; } else { StartCoroutine ("Countdown"); }
		}
		if (Input.GetKeyDown(KeyCode.Keypad9)) { 
			levelCode += "9";
			if (timer > 0) { timer = 1 ; } else { StartCoroutine ("Countdown"); }
		}
	}
	
	IEnumerator Countdown () {
		timer = 1;
		while (timer > 0) {
			// The window uses scaled time, so it stretches or stalls with Time.timeScale.
			timer -= Time.deltaTime;
			yield return null;
		}

		if (levelCode != string.Empty) {
			// Only digits are appended. A code beyond int range jumps nowhere; the code is cleared
			// either way.
			int newLevel;
			if (int.TryParse(levelCode, out newLevel)) {
				GameController.instance.level = newLevel;
				StartCoroutine(GameController.instance.StartLevel ());
			}
			levelCode = string.Empty;
		}
	}
}
