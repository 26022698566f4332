/*
 * Drives a limited-use assist button whose remaining uses and cooldown end time are saved in
 * PlayerPrefs under keys suffixed with the GameObject's name. Start restores both values. Update
 * shrinks the cooldown bar and re-enables the button when the time is up. onBegan opens a
 * confirmation prompt, and its Activate or Decline choice is passed on to GameController. Activate
 * starts a new cooldown, spends one use and then either clears all bits or skips the level.
 */
using UnityEngine;
using System;

public class AssistButton : MonoBehaviour {

    public enum AssistType { DestroyAll, SkipLevel }
    public AssistType assistType;

    public TextMesh assistCountText;

    public int assistCount;

    public GameObject acceptPrompt;

    public GameObject timerLine;
    public int timeBetweenUsesInMinutes;

    /// <summary>
    /// False while a cooldown is running; Update does work only in that state.
    /// </summary>
    public bool isAssistButtonActive = true;

    public AudioClip buttonSound;

    public float timeLeft;

    long timerStop;
    float minutesLeft;

    string assistName;



	// Use this for initialization
	void Start () {
        assistName = gameObject.name;
        CheckTimer();
        InitializeAssistCount();
	}
	
	// Update is called once per frame
	void Update () {

        if (isAssistButtonActive == false)
        {
            // Time is counted in whole minutes since DateTime's zero point, the same unit that
            // SetTimer stores.
            long currentTicks = DateTime.Now.Ticks / TimeSpan.TicksPerMinute;
            timeLeft = timerStop - currentTicks;

            if (timeLeft > 0)
            {
                isAssistButtonActive = false;

                // The bar width is the share of the cooldown still left: with 30 minutes per use
                // and 18 left the scale is 0.6, and it falls to 0 at expiry.
                float newBarSize = timeLeft / timeBetweenUsesInMinutes;

                Vector3 theScale = timerLine.transform.localScale;
                theScale.x = newBarSize;
                timerLine.transform.localScale = theScale;
            }
            else
            {
                Vector3 theScale = timerLine.transform.localScale;
                theScale.x = 0;
                timerLine.transform.localScale = theScale;
                isAssistButtonActive = true;
            }
        }
	}

    void InitializeAssistCount()
    {
        // A saved count overrides the Inspector value; without one, the Inspector value is shown
        // and saved as the starting count.
        if (PlayerPrefs.HasKey("assistCount" + assistName))
        {
            assistCount = PlayerPrefs.GetInt("assistCount" + assistName);
            if (assistType == AssistType.SkipLevel)
            {
                if (assistCount == 1)
                {
                    assistCountText.text = (assistCount.ToString() + " Skip Remaining");
                }
                else
                {
                    assistCountText.text = (assistCount.ToString() + " Skips Remaining");
                }
            }
            else
            {
                assistCountText.text = assistCount.ToString();
            }
        }
        else
        {
            if (assistType == AssistType.SkipLevel)
            {
                if (assistCount == 1)
                {
                    assistCountText.text = (assistCount.ToString() + " Skip Remaining");
                }
                else
                {
                    assistCountText.text = (assistCount.ToString() + " Skips Remaining");
                }
            }
            else
            {
                assistCountText.text = assistCount.ToString();
            }

            PlayerPrefs.SetInt("assistCount" + assistName, assistCount);
        }
    }

    void IncreaseCountBy(int increase)
    {
        assistCount += increase;
        UpdateAssistCount();
    }

    void UpdateAssistCount()
    {
        PlayerPrefs.SetInt("assistCount" + assistName, assistCount);

        if (assistCount == 1)
        {
            assistCountText.text = (assistCount.ToString() + " Skip Remaining");
        }
        else
        {
            assistCountText.text = (assistCount.ToString() + " Skips Remaining");
        }
    }

    void CheckTimer()
    {
        // A missing or non-positive saved end time leaves the button usable; a positive one
        // disables it until Update sees that the time has passed.
        if (PlayerPrefs.HasKey("timerStop" + assistName))
        {
            if (PlayerPrefs.GetInt("timerStop" + assistName) > 0)
            {
                timerStop = PlayerPrefs.GetInt("timerStop" + assistName);
                isAssistButtonActive = false;
            }
            else
            {
                isAssistButtonActive = true;
            }
        }
    }

    void onBegan()
    {
        // With no uses left the prompt never opens; otherwise only the SkipLevel type opens it
        // here, and only when it is off cooldown.
        if(assistCount < 1)
        {
            return;
        }

        if (assistType == AssistType.SkipLevel && isAssistButtonActive == true)
        {
            acceptPrompt.SetActive(true);
        }
        else
        {
            return;
        }
    }

    public void Activate()
    {
        GameController.instance.PlayButtonUp();
        // The cooldown end and the reduced count are written to PlayerPrefs before the assist
        // itself runs.
        SetTimer();
        assistCount--;
        UpdateAssistCount();
        acceptPrompt.SetActive(false);

        if (assistType == AssistType.DestroyAll)
        {
            // The clear runs as a coroutine owned by this button, so it stops if this button's
            // GameObject is deactivated.
            StartCoroutine(GameController.instance.DestroyAllBits());
        }
        else if (assistType == AssistType.SkipLevel)
        {
            GameController.instance.SkipLevel();
        }

        isAssistButtonActive = false;

        GameController.instance.ResumeWithoutCountDown();
    }

    public void Decline()
    {
        GameController.instance.PlayButtonDown();
        acceptPrompt.SetActive(false);
        GameController.instance.ResumeFromPrompt();
    }

    public void SetTimer()
    {
        // Stores now plus the cooldown length, in minutes since DateTime's zero point; that is
        // about a billion, which fits the int that PlayerPrefs keeps.
        timerStop = (int)(timeBetweenUsesInMinutes + (DateTime.Now.Ticks / TimeSpan.TicksPerMinute));
        PlayerPrefs.SetInt("timerStop" + assistName, (int)timerStop);
    }

}
