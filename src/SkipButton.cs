/*
 * Drives the skip button and its cooldown. A touch opens acceptPrompt when skips remain and the
 * button is active. Activate spends a skip, stores the cooldown end in PlayerPrefs, skips the
 * level and resumes play, while Decline only closes the prompt. Times are whole minutes taken from
 * DateTime ticks; Update shrinks timerLine in proportion to the minutes left and re-enables the
 * button when none remain. OnEnable reloads the stored end time, so a cooldown carries over a
 * restart.
 */
using UnityEngine;
using System;

public class SkipButton : MonoBehaviour {
	public	TextMesh	assistCountText;
	public	GameObject	acceptPrompt;
	public	GameObject	timerLine;
	public	GameObject	buttonBackground;
	public	Color		buttonEnabledColor;
	public	Color		buttonDisabledColor;
	public	bool		isAssistButtonActive = true;
	public	int			timeBetweenUsesInMinutes;
	public	AudioClip	buttonSound;
	public	float		timeLeft;
	private	long		timerStop;
	private	float		minutesLeft;	
	public	float		timerLineLength;
    private SpriteRenderer buttonBackgroundSprite;
	
	void Awake () {
		Vector3	tempScale = timerLine.transform.localScale;
		// The line's authored width is saved as the full-length reference before the line is
		// collapsed to zero.
		timerLineLength = tempScale.x;
		tempScale.x = 0f;
		timerLine.transform.localScale = tempScale;
        buttonBackgroundSprite = buttonBackground.GetComponent<SpriteRenderer>();

	}

	void OnEnable () {
		CheckTimer ();
	}

	void Update () {
		if (!isAssistButtonActive) {
			// Whole local minutes since the DateTime epoch.
			long	now = DateTime.Now.Ticks / TimeSpan.TicksPerMinute;
			timeLeft = timerStop - now;
			if (timeLeft > 0) {
                buttonBackgroundSprite.color = buttonDisabledColor;
                isAssistButtonActive = false;
				// timeLeft is a float, so this divides exactly: 15 minutes left of a 30-minute
				// cooldown gives 0.5, which is half the line.
				float proportion = timeLeft / timeBetweenUsesInMinutes;
				Vector3	lineLength = timerLine.transform.localScale;
				lineLength.x = timerLineLength * proportion;
				timerLine.transform.localScale = lineLength;
			} else {
				Vector3	lineLength = timerLine.transform.localScale;
				lineLength.x = 0;
				timerLine.transform.localScale = lineLength;
				isAssistButtonActive = true;
                buttonBackgroundSprite.color = buttonEnabledColor;
            }
		}
	}

	void InitializeAssistCount () {
		if (GameController.instance.skipsAvailable == 1) {
			assistCountText.text = "1 Skip Remaining";
		} else {
			assistCountText.text = GameController.instance.skipsAvailable.ToString () + " Skips Remaining";
		}
	}

	void IncreaseCountBy (int increase) {
		GameController.instance.skipsAvailable += increase;
		UpdateAssistCount ();
	}

	void UpdateAssistCount () {
		PlayerPrefs.SetInt ("skipsAvailable", GameController.instance.skipsAvailable);
		if (GameController.instance.skipsAvailable == 1) {
			assistCountText.text = "1 Skip Remaining";
		} else {
			assistCountText.text = GameController.instance.skipsAvailable.ToString () + " Skips Remaining";
		}

	}

	void CheckTimer () {
		if (PlayerPrefs.HasKey ("skipTimerStop")) {
			// A stored value of zero or less leaves the button active, and Update then skips the
			// countdown.
			if (PlayerPrefs.GetInt("skipTimerStop") > 0) {
				timerStop = PlayerPrefs.GetInt("skipTimerStop");
				isAssistButtonActive = false;
			} else {
				isAssistButtonActive = true;
			}
		}
	}

	void onBegan () {
		if (GameController.instance.skipsAvailable > 0 && isAssistButtonActive) {
			acceptPrompt.SetActive (true);
		}
	}

	public void Activate () {
        GameController.instance.PlayButtonUp();
        SetTimer ();
		GameController.instance.skipsAvailable -= 1;
		UpdateAssistCount ();
		acceptPrompt.SetActive (false);
		GameController.instance.SkipLevel ();
		isAssistButtonActive = false;
        GameController.instance.ResumeWithoutCountDown();
    }

	public void Decline () {
        GameController.instance.PlayButtonDown();
		acceptPrompt.SetActive (false);
        GameController.instance.ResumeFromPrompt();
    }

	public void SetTimer () {
		// For example, with a 30-minute cooldown set at minute N, N + 30 is stored, and Update
		// compares the current minute against it.
		timerStop = (int)(timeBetweenUsesInMinutes + (DateTime.Now.Ticks / TimeSpan.TicksPerMinute));
		PlayerPrefs.SetInt ("skipTimerStop", (int)timerStop);
		}

}
