/*
 * Runs a round-based Unity game. It saves and loads progress with PlayerPrefs, shows and hides UI
 * screens by moving them between the origin and an off-screen point, and tracks two fields:
 * gameState for play and screenState for which screen is up. Update raycasts each tap, then either
 * raises a static event to listeners or forwards the tap to the hit object by SendMessage.
 * StartLevel waits for the game screen, builds the level, counts down three seconds and starts the
 * acceleration timer. When NumberOfBits reaches zero with the good bit active, StartNextRound
 * doubles the round size if the good bit is still active, until it passes 64 and
 * ShowNextLevelScreen awards points. GameOver costs a life and shows the failed screen, and each
 * overlay saves the current screenState in previousScreenState and restores it on close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class GameController : MonoBehaviour
{

    // Touch Actions
    public static event TouchAction OnTouchDown;
    public static event TouchAction OnTouchUp;
    public static event TouchAction EnableBits;
    public static event TouchAction DisableBits;
    public static event TouchAction SelfDestruct;
    public static event TouchAction DestroyAll;
    public static event TouchAction Accelerate;
    public static event TouchAction PauseBit;
    public static event TouchAction UnpauseBit;
   
    /// <summary>
    /// Assigned in Awake, so other scripts can reach the controller through it from their own
    /// Start.
    /// </summary>
    public static GameController instance;
    public GameState gameState;
    public ScreenState screenState;
    /// <summary>
    /// Holds a single saved screen. Each overlay open overwrites it and each close restores it, so
    /// overlays cannot be stacked.
    /// </summary>
    ScreenState previousScreenState;

    // Condition check for Save States, levelTest mode, sound, etc
    public bool deleteSaves;
    /// <summary>
    /// Used only when no MusicEnabled key is saved. Otherwise Start overwrites it through
    /// MusicSetting, which keeps the 1/0 int form PlayerPrefs stores.
    /// </summary>
    int isMusicEnabled = 1;
    public int isAudioEnabled = 1;
    /// <summary>
    /// In test mode Start replaces level with levelToTest, and ShowNextLevelScreen does not save
    /// ActiveLevel.
    /// </summary>
    public bool isLevelTestMode;
    public int levelToTest;

    // UI Text Items
    public TextMesh levelText;
    public TextMesh bitsText;
    public GameObject titleScreen;
    public GameObject tutorialScreen;
    public GameObject settingsScreen;
    public GameObject shoppingScreen;
    public GameObject failedScreen;
    public GameObject nextLevelScreen;
    public GameObject pauseScreen;
    public GameObject rateScreen;
    public GameObject audioOnIcon;
    public GameObject audioOffIcon;
    public GameObject musicOnIcon;
    public GameObject musicOffIcon;
    public TextMesh skipCountText;
    public TextMesh leaderboardTotalScoreText;
    public TextMesh leaderboardRankText;
    public TextMesh nextLevelText;
    public TextMesh startLevelText;
    public TextMesh nextLevelTitleText;
    public TextMesh failedButtonText;
    public TextMesh failedText;
    public TextMesh failedMessageText;
    public TextMesh failedAttemptsText;
    /// <summary>
    /// Counts levels lost on the current level, meaning every life was used. It divides the points
    /// in ShowNextLevelScreen, is reset to 0 there, and SkipLevel sets it to 5001 as a marker.
    /// </summary>
    int failedAttempts;
    public TextMesh bitPointsEarnedText;
    public TextMesh totalBitPointsText;
    public TextMesh coinsText;
    /// <summary>
    /// Points a level is worth on a first try. It is divided by the number of tries when the level
    /// is completed.
    /// </summary>
    public int possibleBitPointsPerLevel;
    int bitPointsInWallet;

    // Screen Positions
    Vector3 zeroPosition = Vector3.zero;
    Vector3 offScreen = new Vector3(20f, 0f, 0f);

    // Coin Quantities
    public int coins;
    public int coinPurchaseQuantity;
    int totalScore;

    // Power Up states
    public bool isGoodBitActive;
    public bool isSkipLevel;

    // Sound Clips
    public AudioClip roundWonSound;
    public AudioClip fail1Sound;
    public AudioClip fail2Sound;
    public AudioClip button1;
    public AudioClip button2;
    public AudioClip buttonUp;
    public AudioClip buttonDown;
    public AudioClip mineExplodeAudio;
    public AudioClip freezeMineExplodeAudio;
    public AudioClip bumperAudio;

    // Game Launch Properties
    public int numberOfBits;
    /// <summary>
    /// Bits in the current round: 2, 4, 8 and so on up to 64. GameOver resets it to 2 when all
    /// lives are lost, and ShowNextLevelScreen resets it to 2 when a level is completed.
    /// </summary>
    int nextLevelNumberOfBits = 2;
    public int level;
    /// <summary>
    /// Parent of the wall and obstacle prefabs built by CreateLevel, so one Destroy in StartLevel
    /// removes the previous level.
    /// </summary>
    GameObject completeLevel;
    /// <summary>
    /// Seconds of one acceleration cycle in StartTimer. The shop upgrade changes it, and it is
    /// saved as a float.
    /// </summary>
    public float timerTime = 10;
    /// <summary>
    /// Compared against the cap of 5 in AddLife, TryAgain and StartNextLevel. LivesManager keeps
    /// its own display in step through ResetLives, TakeLife and AddLife.
    /// </summary>
    public int lives = 5;
    public int bonusLives = 1;
    public int bitCutPercent = 25;
    public int skipsAvailable = 1;

    // Timer Line
    float timer;
    public GameObject timerLine;
    public TextMesh timerText;
    TimerLineControl _timerLine;
    /// <summary>
    /// Seconds left in the current acceleration cycle. StartTimer counts it down and ResetTimer
    /// refills it.
    /// </summary>
    float timerLength;

    // Level Randomization Properties
    public int levelIncrement = 1;
    public int numberOfOuterWalls = 1;
    public int numberOfInnerWalls = 1;
    public int numberOfObstacles = 1;
    /// <summary>
    /// Number of distinct level layouts, computed in Start as the product of the three type counts.
    /// </summary>
    int maxCombinations;

    // Rating Properties
    int canShowRateScreen = 1;
    int rateScreenScheduler = 1;
    public string iosRateURL;
    public string androidRateURL;
    int numberOfRoundsPlayed;
    int purchased = 1;
    int numberOfFailedLevels = 1;

    /// <summary>
    /// ShowNextLevelScreen picks one entry at random as the level-complete title.
    /// </summary>
    string[] winningTitles = 
    {
        "Awesome!",
        "Congrats!",
        "Hooray!",
        "Great!",
        "Terrific!",
        "You Rock!",
        "UnStoppable!",
        "Astonishing!",
        "Outstanding!",
        "Wonderful!",
        "Amazing!",
        "Incredible!",
        "Unbelievable!",
        "Superb!",
        "Mind-Blowing!",
        "Remarkable!",
        "Astounding!",
        "Groovy!",
        "Out-of-Sight!",
        "Unreal!",
        "Wicked!"
    };

    /// <summary>
    /// Awake runs before any Start, so instance is set before other scripts ask for it.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

        // Clearing saves before the ActiveLevel check makes the first-run branch below write the
        // inspector defaults.
        if (deleteSaves)
        {
            PlayerPrefs.DeleteAll();
        }

        _timerLine = timerLine.GetComponent<TimerLineControl>();
        // Example: 3 outer walls, 4 inner walls and 5 obstacle sets give 60 layouts. Any zero
        // count makes it 0, and CreateLevel divides by these counts.
        maxCombinations = numberOfOuterWalls * numberOfInnerWalls * numberOfObstacles;


        // ActiveLevel serves as the first-run marker. On first run the inspector values are saved,
        // and on later runs the saved values replace them.
        if (!PlayerPrefs.HasKey("ActiveLevel"))
        {
            PlayerPrefs.SetInt("ActiveLevel", level);
            PlayerPrefs.SetInt("canShowRateScreen", canShowRateScreen);
            PlayerPrefs.SetInt("numberOfRoundsPlayed", numberOfRoundsPlayed);
            PlayerPrefs.SetInt("failedAttempts", failedAttempts);
            PlayerPrefs.SetInt("bitPointsInWallet", bitPointsInWallet);
            PlayerPrefs.SetInt("coins", coins);
            PlayerPrefs.SetFloat("timerTime", timerTime);
            PlayerPrefs.SetInt("bonusLives", bonusLives);
            PlayerPrefs.SetInt("bitCutPercent", bitCutPercent);
            PlayerPrefs.SetInt("skipsAvailable", skipsAvailable);
            PlayerPrefs.SetInt("rateScreenScheduler", rateScreenScheduler);
        }
        else
        {
            level = PlayerPrefs.GetInt("ActiveLevel");
            canShowRateScreen = PlayerPrefs.GetInt("canShowRateScreen");
            numberOfRoundsPlayed = PlayerPrefs.GetInt("numberOfRoundsPlayed");
            failedAttempts = PlayerPrefs.GetInt("failedAttempts");
            bitPointsInWallet = PlayerPrefs.GetInt("bitPointsInWallet");
            coins = PlayerPrefs.GetInt("coins");
            timerTime = PlayerPrefs.GetFloat("timerTime");
            bonusLives = PlayerPrefs.GetInt("bonusLives");
            bitCutPercent = PlayerPrefs.GetInt("bitCutPercent");
            skipsAvailable = PlayerPrefs.GetInt("skipsAvailable");
            rateScreenScheduler = PlayerPrefs.GetInt("rateScreenScheduler");
        }

        //Initial skip count setup
        InitializeSkipCount();

        coinsText.text = coins.ToString();

        // Audio Settings using enabled/disabled as integer 1/0 which is true/false
        if (PlayerPrefs.HasKey("AudioEnabled"))
        {
            // Assigning through the property also writes the pref back and switches the on/off
            // icons.
            AudioSetting = PlayerPrefs.GetInt("AudioEnabled");
        }
        else
        {
            AudioSetting = isAudioEnabled;
        }

        if (PlayerPrefs.HasKey("MusicEnabled"))
        {
            MusicSetting = PlayerPrefs.GetInt("MusicEnabled");
            if (MusicSetting == 1)
            {
                // The AudioSource on this object plays the background track, and the effect clips
                // go through PlayOneShot on the same source.
                audio.Play();
            }
        }
        else
        {
            MusicSetting = isMusicEnabled;
            audio.Play(); // Music is on by default
        }

        if (PlayerPrefs.HasKey("Purchased"))
        {
            purchased = PlayerPrefs.GetInt("Purchased");
        }
        else
        {
            PlayerPrefs.SetInt("Purchased", purchased);
        }

        // Test mode overrides the loaded level for this session only.
        if (isLevelTestMode)
        {
            level = levelToTest;	
        }

        startLevelText.text = level.ToString();
        // Signs in through Unity's Social API. ProcessAuthentication only logs the result.
        Social.localUser.Authenticate(ProcessAuthentication);
        titleScreen.transform.position = zeroPosition;
        gameState = GameState.Inactive;
        screenState = ScreenState.TitleActive;
    }
	
    // Update is called once per frame
    void Update()
    {
        // Mouse button 0 also reports a single touch on mobile under Unity's default
        // touch-to-mouse simulation, and space gives a keyboard equivalent.
        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown("space"))
        {
            // Grab the touch position
            Vector2 touchPosBegan = Input.mousePosition;
            
            // Do a ray cast to see if there is a hit
            Transform onBegan = PickObject(touchPosBegan);
            
            // Check for a "touch"
            if (onBegan)
            {
                // If the touched object is tagged "GameTouchArea", perform the action
                if (onBegan.gameObject.tag == "GameTouchArea")
                {
                    // Taps on the play area reach listeners only while gameState is GameActive.
                    // Taps on any other collider are forwarded as "onBegan" whatever the state.
                    if (OnTouchDown != null)
                    {
                        if (gameState == GameState.GameActive)
                        {
                            OnTouchDown();
                        }
                    }
                }
                else
                {
                    onBegan.SendMessage("onBegan", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        
        // Release is raised in every state without a raycast, so listeners get OnTouchUp even when
        // they never got OnTouchDown.
        if (Input.GetMouseButtonUp(0) || Input.GetKeyUp("space"))
        {
            if (OnTouchUp != null)
            {
                OnTouchUp();
            }
        }

        
    }

    // Get the object under a touch position
    Transform PickObject(Vector3 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        
        // Do the ray cast
        RaycastHit hit;
        // Only 3D colliders within 100 units of the camera are hit. A miss returns null, and
        // Update then ignores the tap.
        if (Physics.Raycast(ray, out hit, 100))
        {
            return hit.transform;
        }
        return null;
    }

    // Property for setting the number of bits in play per round
    public int NumberOfBits
    {
        get
        {
            return numberOfBits;
        }
        // The round counts as won only when the count reaches 0 while isGoodBitActive is set.
        // Setting 0 otherwise stores the value and nothing more.
        set
        {
            numberOfBits = value;
            if (numberOfBits == 0 && isGoodBitActive)
            {
                if (DisableBits != null)
                {
                    DisableBits();
                }
                StartCoroutine(StartNextRound());
            }
        }
    }

    // Property for enabling and disabling the Audio
    public int AudioSetting
    {
        get
        {
            return isAudioEnabled;
        }
        set
        {
            isAudioEnabled = value;
            PlayerPrefs.SetInt("AudioEnabled", isAudioEnabled);
            // Values other than 0 and 1 are stored and saved but leave both icons unchanged.
            if (isAudioEnabled == 1)
            {
                audioOnIcon.SetActive(true);
                audioOffIcon.SetActive(false);
            }
            else if (isAudioEnabled == 0)
            {
                audioOnIcon.SetActive(false);
                audioOffIcon.SetActive(true);
            }
        }
    }

    // Property for enabling and disabling the Music
    public int MusicSetting
    {
        get
        {
            return isMusicEnabled;
        }
        set
        {
            isMusicEnabled = value;
            PlayerPrefs.SetInt("MusicEnabled", isMusicEnabled);
            if (isMusicEnabled == 1)
            {
                musicOnIcon.SetActive(true);
                musicOffIcon.SetActive(false);
            }
            else if (isMusicEnabled == 0)
            {
                musicOnIcon.SetActive(false);
                musicOffIcon.SetActive(true);
            }
        }
    }

    void ShowTutorialScreen()
    {
        // No overlay opens while paused, during a countdown, or while another overlay is up. This
        // keeps previousScreenState from being overwritten before it is restored.
        if (gameState != GameState.GamePaused && gameState != GameState.GameResumeCountDown
            && screenState != ScreenState.TutorialActive && screenState != ScreenState.SettingsActive && screenState != ScreenState.ShoppingActive && screenState != ScreenState.RateActive)
        {
            if (isAudioEnabled == 1 && button1)
            {
                audio.PlayOneShot(button1, 1);
            }

            // Opened during play, the overlay pauses the game. Opened between rounds, it only
            // saves the screen so the close can restore it.
            if (gameState == GameState.GameActive)
            {
                previousScreenState = screenState;
                gameState = GameState.GamePaused;
                Time.timeScale = 0;
            }
            else
            {
                previousScreenState = screenState;
            }
            screenState = ScreenState.TutorialActive;
            tutorialScreen.transform.position = zeroPosition;
        }
    }

    /// <summary>
    /// ResumeFromPrompt then either runs the three-second resume countdown, if the overlay paused
    /// play, or restores the saved screen again if the game was Inactive.
    /// </summary>
    void CloseTutorialScreen()
    {
        screenState = previousScreenState;
        tutorialScreen.transform.position = offScreen;
        ResumeFromPrompt();
    }

    void ShowSettingsScreen()
    {
        if (gameState != GameState.GamePaused && gameState != GameState.GameResumeCountDown
            && screenState != ScreenState.TutorialActive && screenState != ScreenState.SettingsActive && screenState != ScreenState.ShoppingActive && screenState != ScreenState.RateActive)
        {
            if (isAudioEnabled == 1 && button1)
            {
                audio.PlayOneShot(button1, 1);
            }

            if (gameState == GameState.GameActive)
            {
                previousScreenState = screenState;
                gameState = GameState.GamePaused;
                Time.timeScale = 0;
            }
            else
            {
                previousScreenState = screenState;
            }
            screenState = ScreenState.SettingsActive;
            settingsScreen.transform.position = zeroPosition;
        }
    }

    void ShowShoppingScreen()
    {
        if (gameState != GameState.GamePaused && gameState != GameState.GameResumeCountDown
            && screenState != ScreenState.TutorialActive && screenState != ScreenState.SettingsActive && screenState != ScreenState.ShoppingActive && screenState != ScreenState.RateActive)
        {
            if (isAudioEnabled == 1 && button1)
            {
                audio.PlayOneShot(button1, 1);
            }

            if (gameState == GameState.GameActive)
            {
                previousScreenState = screenState;
                gameState = GameState.GamePaused;
                Time.timeScale = 0;
            }
            else
            {
                previousScreenState = screenState;
            }
            screenState = ScreenState.ShoppingActive;
            shoppingScreen.transform.position = zeroPosition;
        }
    }

    void CloseSettingsScreen()
    {
        screenState = previousScreenState;
        settingsScreen.transform.position = offScreen;
        ResumeFromPrompt();
    }

    void CloseShoppingScreen()
    {
        screenState = previousScreenState;
        shoppingScreen.transform.position = offScreen;
        ResumeFromPrompt();
    }

    /// <summary>
    /// The click plays after the toggle, so it is heard only when audio has just been turned on.
    /// </summary>
    void ToggleAudio()
    {
        if (AudioSetting == 1)
        {
            AudioSetting = 0;
        }
        else
        {
            AudioSetting = 1;
        }      
        if (isAudioEnabled == 1 && button2)
        {
            audio.PlayOneShot(button2, 1);
        }
    }

    /// <summary>
    /// Turning music on calls Play, which restarts the track from its beginning.
    /// </summary>
    void ToggleMusic()
    {
        if (MusicSetting == 1)
        {
            MusicSetting = 0;
            audio.Stop();
        }
        else
        {
            MusicSetting = 1;
        }

        if (isMusicEnabled == 1)
        {
            audio.Play();
        }
    }

    public void PlayButtonUp()
    {
        if (isAudioEnabled == 1 && buttonUp)
        {
            audio.PlayOneShot(buttonUp, 1);
        }
    }

    public void PlayButtonDown()
    {
        if (isAudioEnabled == 1 && buttonDown)
        {
            audio.PlayOneShot(buttonDown, 1);
        }
    }

    /// <summary>
    /// A timeScale of 0 freezes Time.deltaTime and WaitForSeconds, so StartTimer and the round
    /// delays stall. Countdowns measured with realtimeSinceStartup keep running.
    /// </summary>
    public void PauseGame()
    {
        gameState = GameState.GamePaused;
        previousScreenState = screenState;
        screenState = ScreenState.PauseActive;
        Time.timeScale = 0;
        pauseScreen.transform.position = zeroPosition;
    }

    /// <summary>
    /// Pauses without moving any screen, because the caller shows its own prompt. ResumeFromPrompt
    /// or ResumeWithoutCountDown must follow, or time stays frozen.
    /// </summary>
    public void PauseForPrompt()
    {
        gameState = GameState.GamePaused;
        previousScreenState = screenState;
        screenState = ScreenState.InGamePromptActive;
        Time.timeScale = 0;
    }

    public void ResumeFromPrompt()
    {
        if (gameState == GameState.GamePaused)
        {
            StartCoroutine(ResumeCountdown(3, "Resuming in..."));
        }
        else if (gameState == GameState.Inactive)
        {
            screenState = previousScreenState;
        }
    }

    /// <summary>
    /// Returns straight to play and always sets the game screen, whatever screen was saved.
    /// </summary>
    public void ResumeWithoutCountDown()
    {
        if (gameState == GameState.GamePaused)
        {
            gameState = GameState.GameActive;
            screenState = ScreenState.GameScreen;
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Uses real time because timeScale may be 0. With a length of 3, the text shows 3 for about
    /// the first 0.85 s, then 2 for a second, 1 for a second and 0 for the last 0.15 s, since
    /// (int)(3.85 - counter) truncates.
    /// </summary>
    IEnumerator ResumeCountdown(float countdownLength, string message)
    {
        gameState = GameState.GameResumeCountDown;
        screenState = ScreenState.GameScreen;
        float realTime = Time.realtimeSinceStartup;
        float counter = Time.realtimeSinceStartup - realTime; 
        while (counter < countdownLength)
        {
            counter = Time.realtimeSinceStartup - realTime; 
            timerText.text = message + ((int)(countdownLength + 0.85f - counter)).ToString();
            // A new pause during the countdown ends it early and leaves the pause in force. The
            // later resume starts a fresh countdown.
            if (gameState == GameState.GamePaused)
            {
                yield break;
            }
            yield return null;
        }
        timerText.text = string.Empty;
        gameState = GameState.GameActive;
        Time.timeScale = 1;
    }
		

    /// <summary>
    /// On the first session without recorded rounds, the tutorial opens. StartLevel then waits at
    /// its first loop until the tutorial closes and the game screen returns.
    /// </summary>
    void StartGame()
    {
        titleScreen.transform.position = offScreen;
        screenState = ScreenState.GameScreen;
        LivesManager.instance.ResetLives();
        if (numberOfRoundsPlayed == 0)
        {
            ShowTutorialScreen();
        }
        StartCoroutine(StartLevel());
    }

    /// <summary>
    /// A retry with lives left keeps the remaining lives and the current round size. After a full
    /// loss, lives refill to 5 and GameOver has already reset the round size to 2.
    /// </summary>
    void TryAgain()
    {
        failedScreen.transform.position = offScreen;
        screenState = ScreenState.GameScreen;
        if (lives < 1)
        {
            LivesManager.instance.ResetLives();
            lives = 5;
        }
        StartCoroutine(StartLevel());
    }

    void StartNextLevel()
    {
        nextLevelScreen.transform.position = offScreen;
        screenState = ScreenState.GameScreen;
        LivesManager.instance.ResetLives();
        lives = 5;
        // The rate prompt appears after 10, 20, 30 and so on failed levels, until the player rates
        // or declines. The scheduler is persisted, but numberOfFailedLevels starts at 1 each
        // session.
        if (canShowRateScreen == 1 && numberOfFailedLevels > (10 * rateScreenScheduler))
        {
            rateScreenScheduler++;
            PlayerPrefs.SetInt("rateScreenScheduler", rateScreenScheduler);
            // ShowRateScreen sets RateActive, so the StartLevel started below waits until the rate
            // screen closes.
            ShowRateScreen();
        }
        SetBackgroundMusic(nextLevelNumberOfBits);
        StartCoroutine(StartLevel());
    }
		
    /// <summary>
    /// Waits until no overlay is up, then clears the previous round and builds the next one. Round
    /// size comes from nextLevelNumberOfBits, and the layout from level.
    /// </summary>
    public IEnumerator StartLevel()
    {
        while (screenState != ScreenState.GameScreen)
        {
            yield return null;
        }

        // Music is quieter during play. The failed and level-complete screens raise it back to
        // 0.7.
        audio.volume = 0.3f;
        GiftTarget.instance.Hide();
        BitsManager.instance.ClearBits();

        if (completeLevel)
        {
            Destroy(completeLevel);
        }

        bitsText.text = nextLevelNumberOfBits + " Bits";
        levelText.text = "Level " + level;
        GameElementsColorManager.instance.SetColor(nextLevelNumberOfBits);
        // One fewer than the round count is tracked: one bit is the good bit.
        // The setter runs here, so a round of 1 would start at 0 and immediately trigger
        // StartNextRound.
        NumberOfBits = (nextLevelNumberOfBits - 1);

        // In test mode a levelToTest below 0 builds no walls or obstacles, leaving an empty arena.
        if (!isLevelTestMode)
        {
            CreateLevel(level);
        }


        else if (isLevelTestMode && levelToTest > -1)
        {
            CreateLevel(level);
        }
       

        GiftTarget.instance.RandomPosition();
        // Receives the count that excludes the good bit.
        BitsManager.instance.Create(NumberOfBits);
        ResetTimer();
        // The countdown coroutine runs alongside this one. The loop below times its own three real
        // seconds before checking the state.
        StartCoroutine(ResumeCountdown(3, "Launching in..."));

        float realTime = Time.realtimeSinceStartup;
        float counter = Time.realtimeSinceStartup - realTime; 
        while (counter < 3)
        {
            counter = Time.realtimeSinceStartup - realTime; 
            yield return null;
        }
        // A pause during the launch holds it until the resume countdown has run.
        while (gameState == GameState.GamePaused || gameState == GameState.GameResumeCountDown)
        {
            yield return null;
        }

        // Set here as well as by ResumeCountdown, so the timer and EnableBits begin only after
        // both waits.
        gameState = GameState.GameActive;
        StartCoroutine(StartTimer());
        if (EnableBits != null)
        {
            EnableBits();
        }
    }
		
    void OnApplicationPause(bool pauseStatus)
    {
        // Only the app being paused pauses the game, in play or during a countdown.
        if (pauseStatus && (gameState == GameState.GameActive || gameState == GameState.GameResumeCountDown))
        {
            gameState = GameState.GamePaused;
            previousScreenState = screenState;
            screenState = ScreenState.PauseActive;
            Time.timeScale = 0;
            pauseScreen.transform.position = zeroPosition;
        }
    }

    /// <summary>
    /// Called from the pause screen. It hides the screen, restores the saved screen and runs the
    /// resume countdown, which sets GameActive at its end.
    /// </summary>
    void Resume()
    {
        pauseScreen.transform.position = offScreen;
        screenState = previousScreenState;
        StartCoroutine(ResumeCountdown(3, "Resuming in..."));
    }

    /// <summary>
    /// Setting Inactive ends the running StartTimer on its next frame and blocks OnTouchDown. The
    /// round count is saved for the tutorial check in StartGame.
    /// </summary>
    IEnumerator StartNextRound()
    {
        gameState = GameState.Inactive;
        numberOfRoundsPlayed++;
        PlayerPrefs.SetInt("numberOfRoundsPlayed", numberOfRoundsPlayed);
        yield return new WaitForSeconds(2f);
        if (AudioSetting == 1)
        {
            audio.PlayOneShot(roundWonSound, 1);
        }
        if (BitsManager.instance.inplayGoodBit.activeSelf)
        {
            // Doubles only while the good bit is still in play. Example: a won 64-bit round makes
            // 128, which passes 64 and completes the level.
            nextLevelNumberOfBits = nextLevelNumberOfBits * 2;
        }
        if (nextLevelNumberOfBits > 64)
        {
            ShowNextLevelScreen();
        }
        else
        {
            SetBackgroundMusic(nextLevelNumberOfBits);
            StartCoroutine(StartLevel());
        }
    }

    /// <summary>
    /// Awards 5 coins, advances and saves the level, credits bit points, clears failedAttempts and
    /// shows the level-complete screen.
    /// </summary>
    void ShowNextLevelScreen()
    {
        audio.volume = 0.7f;
        gameState = GameState.Inactive;
        nextLevelNumberOfBits = 2;
        AddCoin(5);

        level++;
        if (!isLevelTestMode)
        {
            PlayerPrefs.SetInt("ActiveLevel", level);
        }
        nextLevelText.text = "You made it to level " + level;

        // Grab a random winning title and set in nextLevelTitle Text
        int tempWinningTitle = UnityEngine.Random.Range(0, winningTitles.Length);
        nextLevelTitleText.text = winningTitles[tempWinningTitle];

        // Points are integer-divided by tries. Example: 100 possible with 2 earlier failures gives
        // 3 tries and 33 points. After SkipLevel, 5002 tries give 0 points when 100 are possible.
        int tempAttempts = (failedAttempts + 1); 
        int tempPointsToAdd = (possibleBitPointsPerLevel / tempAttempts);
        bitPointsInWallet = bitPointsInWallet + tempPointsToAdd;

        if (tempAttempts == 1)
        {
            bitPointsEarnedText.text = possibleBitPointsPerLevel + " Possible / " + tempAttempts + " Try = +" + tempPointsToAdd + " Bit Points";
        }
        else if (tempAttempts > 5000)
        {
            bitPointsEarnedText.text = possibleBitPointsPerLevel + " Possible / Skip Used! = +" + tempPointsToAdd + " Bit Points";
        }
        else
        {
            bitPointsEarnedText.text = possibleBitPointsPerLevel + " Possible / " + tempAttempts + " Tries = +" + tempPointsToAdd + " Bit Points";
        }

        totalBitPointsText.text = "Total Bit Points: " + bitPointsInWallet;
        PlayerPrefs.SetInt("bitPointsInWallet", bitPointsInWallet);
        failedAttempts = 0;
        PlayerPrefs.SetInt("failedAttempts", failedAttempts);
        // Runs after level and wallet are updated, so the shown total uses the new values.
        ReportLeaderboard();

        screenState = ScreenState.LevelCompletedActive;
        nextLevelScreen.transform.position = Vector3.zero;

        // Analytics
        IDictionary<string, object> analyticsEvent = new Dictionary<string, object>();
        analyticsEvent.Add("LevelNum", level);
        analyticsEvent.Add("LevelAttempts", tempAttempts);
        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("LevelCompleted", analyticsEvent);
    }

    /// <summary>
    /// Destroys and stops the bits through events, then takes a life. Losing the last life counts a
    /// failed attempt, resets the round size and advances the counter that schedules the rate
    /// prompt.
    /// </summary>
    public void GameOver()
    {
        if (SelfDestruct != null)
        {
            SelfDestruct();
        }

        if (DisableBits != null)
        {
            DisableBits();
        }

        lives--;
        LivesManager.instance.TakeLife();
        if (lives < 1)
        {
            failedButtonText.text = "Start Over";
            failedText.text = "Level Failed!"; 
            failedAttempts++;
            PlayerPrefs.SetInt("failedAttempts", failedAttempts);
            failedAttemptsText.text = "Failed Attempts: " + failedAttempts;
            nextLevelNumberOfBits = 2;
            numberOfFailedLevels++;
        }
        else if (lives == 1)
        {
            failedText.text = lives+" Life Remaining"; 
            failedButtonText.text = "Last Try";
        }
        else
        {
            failedText.text = lives+" Lives Remaining"; 
            failedButtonText.text = "Try Again";
        }
        StartCoroutine(ShowFailedScreen());
    }

    /// <summary>
    /// Inactive is set before the 1.5 s wait so the timer stops and taps are ignored while the
    /// failed screen is delayed.
    /// </summary>
    IEnumerator ShowFailedScreen()
    {
        gameState = GameState.Inactive;
        yield return new WaitForSeconds(1.5f);

        if (lives < 1)
        {
            
            failedScreen.SendMessage("GoRed", SendMessageOptions.DontRequireReceiver);
            if (AudioSetting == 1)
            {
                audio.PlayOneShot(fail2Sound, 1);
            }
            // nextLevelNumberOfBits is already 2 here, so the music pitch eases back to 1.
            SetBackgroundMusic(nextLevelNumberOfBits);
        }
        else
        {
            failedScreen.SendMessage("GoYellow", SendMessageOptions.DontRequireReceiver);
            if (AudioSetting == 1)
            {
                audio.PlayOneShot(fail1Sound, 1);
            }
        }

        audio.volume = 0.7f;
        screenState = ScreenState.FailedActive;
        failedScreen.transform.position = Vector3.zero;

        // If ads are ready, show an ad
        AdManager.instance.AdCheck();
    }

    /// <summary>
    /// Treats the scaled level as a mixed-radix number. Example with 5 obstacle sets, 4 inner walls
    /// and 3 outer walls (60 layouts): level 23 gives obstacle 3, then 4 gives inner 0, then 1
    /// gives outer 1. Level 61 wraps to 1.
    /// </summary>
    void CreateLevel(int lev)
    {
        completeLevel = new GameObject();
        completeLevel.name = "Complete Level";
        lev = lev * levelIncrement;
        if (lev > maxCombinations)
        { 
            lev = lev % maxCombinations; // Modulo is remainder division
        }
        int obstacleType     = lev % numberOfObstacles;
        int remaining        = lev / numberOfObstacles;
        int innerWallType    = remaining % numberOfInnerWalls;
        remaining            = remaining / numberOfInnerWalls;
        int outerWallType    = remaining % numberOfOuterWalls;

        // Prefabs are loaded by name from a Resources folder, for example "OuterWall1", and placed
        // at the controller's position.
        GameObject walls        = Instantiate(Resources.Load("OuterWall" + outerWallType), this.gameObject.transform.position, Quaternion.identity) as GameObject;
        GameObject innerWall    = Instantiate(Resources.Load("InnerWall" + innerWallType), this.gameObject.transform.position, Quaternion.identity) as GameObject;
        GameObject obstacles    = Instantiate(Resources.Load("Obstacles" + obstacleType), this.gameObject.transform.position, Quaternion.identity) as GameObject;
        walls.transform.parent = completeLevel.transform;
        innerWall.transform.parent = completeLevel.transform;
        obstacles.transform.parent = completeLevel.transform;

    }

    /// <summary>
    /// The line width shrinks in proportion to the time left, starting from the width ResetTimer
    /// set. Time.deltaTime stops while timeScale is 0, so a pause freezes the timer.
    /// </summary>
    IEnumerator StartTimer()
    {
        Vector2 timerScale = timerLine.transform.localScale;
        timerLength = timerTime;
        float timerFull = timerScale.x;
        while (timerLength > 0)
        {
            timerLength = timerLength - Time.deltaTime;
            timerScale.x = (timerLength / timerTime) * timerFull;
            timerLine.transform.localScale = timerScale;
            // With timerTime 10, the line changes to the second color between 5 s and about 1.66 s
            // left, then to the third color with a countdown text. For example, 1.2 s left shows
            // "2", since 1.2 + 0.5 is rounded.
            if (timerLength < timerTime * 0.5f && timerLength > timerTime * 0.166f)
            {
                _timerLine.SetColor2();
            }
            else if (timerLength < timerTime * 0.166f && gameState != GameState.GamePaused)
            {
                _timerLine.SetColor3();
                timerText.text = "Accelerating bits in " + (timerLength+0.5).ToString("0");
            }
            if (gameState == GameState.Inactive)
            {
                yield break;
            }
            yield return null;
        }
        // A finished cycle raises Accelerate and restarts itself only while play is still active.
        // Each cycle accelerates the bits again.
        if (timerLength < 0)
        {
            if (Accelerate != null)
            {
                Accelerate();
            }
            ResetTimer();
            if (gameState == GameState.GameActive)
            {
                StartCoroutine(StartTimer());
            }
        }
    }
    void ResetTimer()
    {
        _timerLine.SetColor1();
        timerText.text = string.Empty;
        timerLength = timerTime;
        Vector2 timerScale = timerLine.transform.localScale;
        // 27 is the full width that StartTimer reads as timerFull.
        timerScale.x = 27;
        timerLine.transform.localScale = timerScale;
    }

    /// <summary>
    /// Rating or declining disables the prompt for good. Rating also gives 25 coins.
    /// </summary>
    void YesRate()
    {
        Application.OpenURL(androidRateURL);
        canShowRateScreen = 0;
        PlayerPrefs.SetInt("canShowRateScreen", canShowRateScreen);
        CloseRateScreen();
        AddCoin(25);
    }
    void NoRate()
    {
        canShowRateScreen = 0;
        PlayerPrefs.SetInt("canShowRateScreen", canShowRateScreen);
        CloseRateScreen();
    }
    /// <summary>
    /// Leaves the prompt enabled and adds one to the count that StartNextLevel compares with the
    /// schedule.
    /// </summary>
    void MaybeRate()
    {
        numberOfFailedLevels++;
        CloseRateScreen();
    }

    /// <summary>
    /// Unlike the other overlays it has no guard, and it always overwrites previousScreenState.
    /// </summary>
    void ShowRateScreen()
    {
        previousScreenState = screenState;
        screenState = ScreenState.RateActive;
        rateScreen.transform.position = zeroPosition;
    }

    void CloseRateScreen()
    {
        rateScreen.transform.position = offScreen;
        screenState = previousScreenState;
    }

    /// <summary>
    /// Listeners are paused while BitsManager removes bits, then resumed two scaled seconds later.
    /// It must be started with StartCoroutine.
    /// </summary>
    public IEnumerator DestroyFiftyPercent()
    {
        if (PauseBit != null)
        {
            PauseBit();
        }
        
        BitsManager.instance.DestroyFiftyPercent();
        yield return new WaitForSeconds(2f);
        if (UnpauseBit != null)
        {
            UnpauseBit();
        }
    }

    /// <summary>
    /// Starts the coroutine on this controller so callers need not run it themselves. The cut uses
    /// the saved, upgradable bitCutPercent.
    /// </summary>
    public void BitCutter()
    {
        StartCoroutine(CutBitsByPercent());
    }

    public IEnumerator CutBitsByPercent()
    {
        if (PauseBit != null)
        {
            PauseBit();
        }
        
        BitsManager.instance.CutBits(bitCutPercent);
        yield return new WaitForSeconds(2f);
        if (UnpauseBit != null)
        {
            UnpauseBit();
        }
    }
		
    // Leaderboard and Score Reporting using Game Center or Google Services
    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("GameCenter Authenticated");
            
        }
        else
        {
            Debug.Log("GameCenter Failed to authenticate");
        }
    }

    /// <summary>
    /// Example: level 7 with 150 bit points shows a total of 1050. Only the on-screen text is
    /// updated.
    /// </summary>
    public void ReportLeaderboard()
    {
        totalScore = (level * bitPointsInWallet);
        leaderboardTotalScoreText.text = "Total Score: " + totalScore;
    }

    /// <summary>
    /// Logs an analytics event, plays the button sound and opens the leaderboard UI of the Social
    /// API.
    /// </summary>
    public void ViewLeaderBoard()
    {

        // Analytics
        IDictionary<string, object> analyticsEvent = new Dictionary<string, object>();
        analyticsEvent.Add("ViewLeaderBoard", 1);
        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("LeaderBoard", analyticsEvent);

        PlayButtonUp();
        Social.ShowLeaderboardUI();
    }

    // Social Sharing Options
    void ShareTwitter()
    {
        SocialSheet.instance.TwitterPost("I made it to level " + level + " on 64 Bits with a total score of " + totalScore + "! Beat that!! #64Bits - ");

        // Analytics
        IDictionary<string, object> analyticsEvent = new Dictionary<string, object>();
        analyticsEvent.Add("ShareTwitter", 1);
        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("ShareTwitter", analyticsEvent);
    }

    void ShareFacebook()
    {
        SocialSheet.instance.FacebookPost("I made it to level " + level + " on 64 Bits with a total score of " + totalScore + "! Beat that!! #64Bits - ");

        // Analytics
        IDictionary<string, object> analyticsEvent = new Dictionary<string, object>();
        analyticsEvent.Add("ShareFacebook", 1);
        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("ShareFacebook", analyticsEvent);
    }



    //Skip Just One Level
    public IEnumerator DestroyAllBits()
    {
        if (DisableBits != null)
        {
            DisableBits();
        }
        yield return new WaitForSeconds(0.5f); 
        if (DestroyAll != null)
        {
            DestroyAll();
        }
        yield return new WaitForSeconds(1f);
        NumberOfBits = 0;
    }

    /// <summary>
    /// Cuts the bits by 1 percent, waits for the animation, then completes the level without
    /// raising UnpauseBit or adding a round.
    /// </summary>
    public IEnumerator SkipLevelPowerUp()
    {
        if (PauseBit != null)
        {
            PauseBit();
        }
        BitsManager.instance.CutBits(1);

        // Wait for Animation to play through
        yield return new WaitForSeconds(2f);
        ShowNextLevelScreen();
    }


    public void SkipLevel()
    {
        failedScreen.transform.position = offScreen;
        failedAttempts = 5001; // Force skip to say Skip Used in final screen
        ShowNextLevelScreen();
    }



    public void OLDSkipLevel()
    {
        // Setting the round size to 64 means the round won after the bits are destroyed doubles to
        // 128 and completes the level.
        isSkipLevel = true;
        nextLevelNumberOfBits = 64;
        StartCoroutine(DestroyAllBits());
    }

    /// <summary>
    /// Adds bonusLives but never goes past 5. Example: 3 lives with 1 bonus adds 1, and 5 lives
    /// adds 0.
    /// </summary>
    public void AddLife()
    {
        int maxAdd = 5 - lives;
        int maxAvail;

        if (bonusLives >= maxAdd)
        {
            maxAvail = maxAdd;
        }
        else
        {
            maxAvail = bonusLives;
        }

        Debug.Log("Lives to be added: " + maxAvail);
        lives = lives + maxAvail;
        LivesManager.instance.AddLife(maxAvail);
    }

    /// <summary>
    /// Saves the new total at once and refreshes the label. RemoveCoin mirrors this with
    /// subtraction.
    /// </summary>
    public void AddCoin(int count)
    {
        coins += count;
        PlayerPrefs.SetInt("coins", coins);
        coinsText.text = coins.ToString();
    }

    public void RemoveCoin(int count)
    {
        coins -= count;
        PlayerPrefs.SetInt("coins", coins);
        coinsText.text = coins.ToString();
    }

    /// <summary>
    /// The int is stored as the float timerTime and takes effect at the next StartTimer cycle.
    /// </summary>
    void IncreaseAccelCountdown(int nextValue)
    {
        timerTime = nextValue;
        PlayerPrefs.SetFloat("timerTime", timerTime);
    }
    void UpgradeLivesPowerup(int nextValue)
    {
        bonusLives = nextValue;
        PlayerPrefs.SetInt("bonusLives", bonusLives);
    }

    void UpgradeBitCutterPowerup(int nextValue)
    {
        bitCutPercent = nextValue;
        PlayerPrefs.SetInt("bitCutPercent", bitCutPercent);
    }

    /// <summary>
    /// Zeroing the quantity makes a repeated call add nothing until a new quantity is set.
    /// </summary>
    public void PurchaseSuccessful()
    {
        AddCoin(coinPurchaseQuantity);
        coinPurchaseQuantity = 0;
    }

    // Play Power up Audio
    public void PlayMineExplodeAudio()
    {
        if (isAudioEnabled == 1 && mineExplodeAudio)
        {
            audio.PlayOneShot(mineExplodeAudio, 1);
        }
    }
    public void PlayFreezeMineExplodeAudio()
    {
        if (isAudioEnabled == 1 && freezeMineExplodeAudio)
        {
            audio.PlayOneShot(freezeMineExplodeAudio, 1);
        }
    }

    public void PlayBumperAudio()
    {
        if (isAudioEnabled == 1 && bumperAudio)
        {
            audio.PlayOneShot(bumperAudio, 1);
        }
    }

    /// <summary>
    /// A negative increase lowers the count. The label is rebuilt from the saved value.
    /// </summary>
    public void IncreaseSkipCountBy(int increase)
    {
        skipsAvailable += increase;
        PlayerPrefs.SetInt("skipsAvailable", skipsAvailable);
        InitializeSkipCount();
    }

    /// <summary>
    /// Only exactly 1 uses the singular, so 0 reads "0 Skips Remaining".
    /// </summary>
    void InitializeSkipCount()
    {
        if (skipsAvailable == 1)
        {
            skipCountText.text = "1 Skip Remaining";
        }
        else
        {
            skipCountText.text = skipsAvailable + " Skips Remaining";
        }
    }

    /// <summary>
    /// Pitch rises by 0.12 for each doubling, from 1.0 at 2 bits to 1.6 at 64. Any other value
    /// returns it to 1.
    /// </summary>
    void SetBackgroundMusic(int round)
    {
        switch (round)
        {
            case 2:
                StartCoroutine(ChangePitch(audio.pitch, 1f));
                break;
            case 4:
                StartCoroutine(ChangePitch(audio.pitch, 1.12f));
                break;
            case 8:
                StartCoroutine(ChangePitch(audio.pitch, 1.24f));
                break;
            case 16:
                StartCoroutine(ChangePitch(audio.pitch, 1.36f));
                break;
            case 32:
                StartCoroutine(ChangePitch(audio.pitch, 1.48f));
                break;
            case 64:
                StartCoroutine(ChangePitch(audio.pitch, 1.6f));
                break;
            default:
                StartCoroutine(ChangePitch(audio.pitch, 1f));
                break;
        }
    }

    /// <summary>
    /// Blends from the current pitch to the target over about one second of scaled time, so the
    /// change halts while timeScale is 0.
    /// </summary>
    IEnumerator ChangePitch(float currentPitch, float newPitch)
    {
        float t = 0;

        while (t < 1)
        {
            t += Time.deltaTime;
            audio.pitch = Mathf.Lerp(currentPitch, newPitch, t);
            yield return null;
        }
    }

    #region Enumerations

    // Delegates
    public delegate void TouchAction();
    
    /// <summary>
    /// gameState decides whether taps reach the bits, whether the timer runs and which resume path
    /// ResumeFromPrompt takes.
    /// </summary>
    public enum GameState
    {
        Inactive,
        GameActive,
        GamePaused,
        GameResumeCountDown,
        PrePlay
    }

    /// <summary>
    /// screenState names the screen that owns input. StartLevel waits for GameScreen before
    /// launching a round.
    /// </summary>
    public enum ScreenState
    {
        TitleActive,
        TutorialActive,
        SettingsActive,
        FailedActive,
        LevelCompletedActive,
        InGamePromptActive,
        PauseActive,
        RateActive,
        GameScreen,
        ShoppingActive
    }

    #endregion
}
