/*
 * Follows a first game from the title through the tutorial, the launch countdown, rounds, lives,
 * the timer and pausing, checking texts, component states and saved values after each step. Each
 * test begins on a fresh first launch, and the Play helpers chain the usual steps. StartFirstGame
 * ends just after the launch, ClearRound breaks every bad bit and waits for the next round, and
 * LoseLife drops the good bit on the border and waits for the failed screen.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void FirstGameWaitsForTheTutorialThenBuildsAndLaunchesTheLevel()
    {
        using (var play = new Play())
        {
            // Until TutorialClose is tapped, the level is not built: two seconds on, the bits text
            // is still empty and there is no good bit.
            play.Do("tap Start", "wait 2");
            Assert.Contains("TutorialText: Hold anywhere", play.Show());
            Assert.Equal("", Play.Text("BitsText"));
            Assert.False(Play.Active("GoodBit"));

            // Closing the tutorial builds level 1 at once and starts a three-second countdown,
            // with the good bit still at rest.
            play.Do("tap TutorialClose", "wait 0.1");
            Assert.Equal("Level 1", Play.Text("LevelText"));
            Assert.Equal("2 Bits", Play.Text("BitsText"));
            Assert.True(Play.Active("Obstacles1(Clone)"));
            Assert.True(Play.Active("OuterWall0(Clone)"));
            Assert.True(Play.Active("GoodBit"));
            Assert.Single(BitsManager.instance.allBits);
            Assert.Equal("Launching in...3", Play.Text("TimerText"));
            Assert.Equal(GameController.GameState.GameResumeCountDown, Play.Game.gameState);
            Assert.Equal(Vector2.zero, Play.Get<Rigidbody2D>("GoodBit").velocity);

            // After the countdown, the bits move and can collide, and a second later the timer
            // line is narrower than 27.
            play.Do("wait 3");
            Assert.Equal(GameController.GameState.GameActive, Play.Game.gameState);
            Assert.True(Play.Get<BoxCollider2D>("GoodBit").enabled);
            Assert.True(Play.Get<Rigidbody2D>("GoodBit").velocity.magnitude > 0);
            Assert.True(Play.Hittable("BadBit(Clone)"));
            play.Do("wait 1");
            Assert.True(CommandDriver.Named("TimerLine").transform.localScale.x < 27);
        }
    }

    [Fact]
    public void HoldingTheGameAreaFlipsTheWallsAndReleasingFlipsThemBack()
    {
        using (var play = new Play())
        {
            play.StartFirstGame().Do("wait 0.1");
            Assert.False(Play.Get<BoxCollider2D>("Wall").isTrigger);
            Assert.True(Play.Get<BoxCollider2D>("WallStartOff").isTrigger);

            play.Do("hold GameTouchArea");
            Assert.True(Play.Get<BoxCollider2D>("Wall").isTrigger);
            Assert.False(Play.Get<BoxCollider2D>("WallStartOff").isTrigger);
            Assert.Contains("WallOffSprite", play.Show());

            play.Do("release");
            Assert.False(Play.Get<BoxCollider2D>("Wall").isTrigger);
            Assert.True(Play.Get<BoxCollider2D>("WallStartOff").isTrigger);
        }
    }

    [Fact]
    public void ClearedRoundsDoubleTheBitsAndTheLastRoundCompletesTheLevel()
    {
        using (var play = new Play())
        {
            // Level 1 starts with a single bad bit. Breaking it leaves none, and 5.2 seconds later
            // the next round starts with "4 Bits" and 3 entries in allBits. At each round, the
            // text counts one more than the list: 2 and 1, 4 and 3, 64 and 63.
            play.StartFirstGame().Do("hit BadBit(Clone) BorderTop");
            Assert.Equal(0, Play.Game.NumberOfBits);
            Assert.False(Play.Hittable("BadBit(Clone)"));
            play.Do("wait 5.2");
            Assert.Equal("4 Bits", Play.Text("BitsText"));
            Assert.Equal(3, BitsManager.instance.allBits.Count);
            // The music pitch and the background colour change with the round, and these are the
            // values for the second round.
            Assert.Equal(1.12f, Play.Get<AudioSource>("GameController").pitch, 2);
            Assert.Equal(GameElementsColorManager.instance.color1[1], Camera.main.backgroundColor);

            // Each cleared round doubles the bits: 8, 16 and 32 after three more clears, and 64
            // after the next. The clear after that ends the level, six rounds in all, as
            // ClearLevel assumes.
            play.ClearRound().ClearRound().ClearRound();
            Assert.Equal("32 Bits", Play.Text("BitsText"));
            play.ClearRound();
            Assert.Equal("64 Bits", Play.Text("BitsText"));
            Assert.Equal(63, BitsManager.instance.allBits.Count);
            play.Take();
            play.ClearRound();
            string text = play.Take();
            // A first-try clear of level 1 earns all 100 possible points, raises coins from 10 to
            // 15 and saves level 2.
            Assert.Contains("Analytics event LevelCompleted: LevelNum=2, LevelAttempts=1", text);
            Assert.Equal(2, PlayerPrefs.GetInt("ActiveLevel"));
            Assert.Equal("15", Play.Text("CoinsText"));
            Assert.Equal("You made it to level 2", Play.Text("NextLevelText"));
            Assert.Equal("100 Possible / 1 Try = +100 Bit Points", Play.Text("BitPointsEarnedText"));
            Assert.Equal("Total Score: 200", Play.Text("TotalScoreText"));
            Assert.EndsWith("!", Play.Text("NextLevelTitleText"));

            // Next, followed by the 3.2 second launch wait, starts level 2 back at 2 bits.
            play.Do("tap Next", "wait 3.2");
            Assert.Equal("Level 2", Play.Text("LevelText"));
            Assert.Equal("2 Bits", Play.Text("BitsText"));
            Assert.True(Play.Active("Obstacles0(Clone)"));
        }
    }

    [Fact]
    public void LosingTheGoodBitTakesALifeAndLosingAllFailsTheLevel()
    {
        using (var play = new Play())
        {
            // A round is cleared first, so the later "4 Bits" check shows that TryAgain keeps the
            // round reached rather than resetting it.
            play.StartFirstGame().ClearRound().Do("hit GoodBit BorderTop");
            Assert.Equal(4, play.Show().Split("LifeIcon x")[1][0] - '0');
            // The failed screen shows between 1.4 and 1.6 seconds after the loss, which is why
            // LoseLife waits 1.6.
            play.Do("wait 1.4");
            Assert.False(Play.Visible("TryAgain"));
            play.Do("wait 0.2");
            Assert.DoesNotContain(BitsManager.instance.allBits, bit => bit.activeSelf);
            Assert.True(Play.Visible("TryAgain"));
            Assert.Equal("4 Lives Remaining", Play.Text("FailedText"));
            Assert.Equal("Try Again", Play.Text("FailedButtonText"));
            Assert.True(Play.Active("YellowFace"));
            Assert.Equal(new Color(1, .86f, 0, 1), Play.Get<TextMesh>("FailedText").color);
            Assert.NotEqual("", Play.Text("FailedMessageText"));
            Assert.Contains("Sound: Fail1", play.Take());

            play.Do("tap TryAgain", "wait 3.2");
            Assert.Equal("4 Bits", Play.Text("BitsText"));
            play.LoseLife().Do("tap TryAgain", "wait 3.2");
            // Counting the loss above, this is the third. It prints an ad, while the fifth loss,
            // which fails the level, does not.
            Assert.Contains("Ad shown", play.LoseLife().Take());
            play.Do("tap TryAgain", "wait 3.2").LoseLife();
            // After four losses one life is left. The fifth fails the level, and one failed
            // attempt is counted and saved.
            Assert.Equal("Last Try", Play.Text("FailedButtonText"));
            Assert.Equal("1 Life Remaining", Play.Text("FailedText"));
            Assert.DoesNotContain("Ad shown", play.Do("tap TryAgain", "wait 3.2").LoseLife().Take());
            Assert.Equal("Level Failed!", Play.Text("FailedText"));
            Assert.Equal("Start Over", Play.Text("FailedButtonText"));
            Assert.Equal("Failed Attempts: 1", Play.Text("FailedAttemptsText"));
            Assert.Equal(1, PlayerPrefs.GetInt("failedAttempts"));
            Assert.True(Play.Active("RedFace"));
            Assert.Equal(Color.red, Play.Get<TextMesh>("FailedText").color);

            // Start Over returns the level to its first round, with 2 bits and all 5 lives.
            play.Do("tap TryAgain", "wait 3.2");
            Assert.Equal("2 Bits", Play.Text("BitsText"));
            Assert.Equal(5, Play.Game.lives);
        }
    }

    [Fact]
    public void TheTimerShrinksWarnsAndAcceleratesTheBitsHarderEachTime()
    {
        using (var play = new Play())
        {
            play.StartFirstGame();
            var body = Play.Get<Rigidbody2D>("GoodBit");
            float launched = body.velocity.magnitude;
            // timerTime defaults to 10. By 5.5 seconds after the launch, the line is yellow and 11
            // to 13 wide. At 9 seconds, it is red with a one-second warning. Just after 10, the
            // bits have gained 2 in speed, and ten seconds later they have gained 6 in all, more
            // than twice the first gain.
            play.Do("wait 5.5");
            Assert.Equal(Color.yellow, Play.Get<SpriteRenderer>("TimerLineSprite").color);
            Assert.InRange(CommandDriver.Named("TimerLine").transform.localScale.x, 11, 13);
            play.Do("wait 3.5");
            Assert.Equal(Color.red, Play.Get<SpriteRenderer>("TimerLineSprite").color);
            Assert.Equal("Accelerating bits in 1", Play.Text("TimerText"));
            play.Do("wait 1.1");
            Assert.Equal(launched + 2, body.velocity.magnitude, 3);
            Assert.Equal("", Play.Text("TimerText"));
            play.Do("wait 10");
            Assert.Equal(launched + 6, body.velocity.magnitude, 3);
        }
    }

    [Fact]
    public void PausingStopsTimeAndResumingCountsDown()
    {
        using (var play = new Play())
        {
            // Pausing sets the time scale to 0, so the timer line keeps its width through two
            // seconds of waiting.
            play.StartFirstGame().Do("tap Pause");
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(GameController.GameState.GamePaused, Play.Game.gameState);
            Assert.True(Play.Visible("Resume"));
            float timer = CommandDriver.Named("TimerLine").transform.localScale.x;
            play.Do("wait 2");
            Assert.Equal(timer, CommandDriver.Named("TimerLine").transform.localScale.x);

            // Resuming starts a three-second count, after which play and the normal time scale
            // return.
            play.Do("tap Resume");
            Assert.Equal("Resuming in...3", Play.Text("TimerText"));
            play.Do("wait 3.1");
            Assert.Equal(GameController.GameState.GameActive, Play.Game.gameState);
            Assert.Equal(1, Time.timeScale);

            // The bare pause command pauses as the button does. A resume command sent during the
            // resume countdown leaves the countdown running, and it ends about 3 seconds after the
            // Resume tap (1 + 2.1 seconds).
            play.Do("pause");
            Assert.Equal(GameController.GameState.GamePaused, Play.Game.gameState);
            Assert.True(Play.Visible("Resume"));
            play.Do("tap Resume", "wait 1", "resume");
            Assert.Equal(GameController.GameState.GameResumeCountDown, Play.Game.gameState);
            play.Do("wait 2.1");
            Assert.Equal(GameController.GameState.GameActive, Play.Game.gameState);
        }
    }
}
