/*
 * Checks a first launch and a relaunch from the title screen: the messages printed at start-up,
 * the defaults shown and saved, that values written to PlayerPrefs before a relaunch reach the
 * title texts, and when the title character's sound and speaking animation happen.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void TitleShowsSavedStateAndFirstLaunchSavesDefaults()
    {
        using (var play = new Play())
        {
            string launch = play.Take();
            Assert.Contains("Music plays: Music", launch);
            Assert.Contains("GameCenter Failed to authenticate", launch);
            Assert.Contains("Analytics started", launch);
            Assert.Contains("Level 2: Is Duplicate.", launch);
            string screen = play.Show();
            Assert.Contains("StartLevelText: 1", screen);
            Assert.Contains("CoinsText: 10", screen);
            Assert.Contains("SkipCountText: 1 Skip Remaining", screen);
            Assert.Equal(1, PlayerPrefs.GetInt("ActiveLevel"));
            Assert.Equal(10, PlayerPrefs.GetInt("coins"));
            Assert.Equal(10f, PlayerPrefs.GetFloat("timerTime"));

            // These values take the place of a previous session's save, and the relaunch must show
            // them rather than the defaults of 1 and 10 checked just above.
            PlayerPrefs.SetInt("ActiveLevel", 7);
            PlayerPrefs.SetInt("coins", 42);
            play.Do("relaunch");
            Assert.Equal("7", Play.Text("StartLevelText"));
            Assert.Equal("42", Play.Text("CoinsText"));

            play.Take();
            // The two waits bracket the title sound at about 5 seconds after the relaunch: it is
            // absent at 4.9 and printed by 5.1, and Speaking is off again by 5.9.
            play.Do("wait 4.9");
            Assert.DoesNotContain("Sound: Title1", play.Take());
            play.Do("wait 0.2");
            Assert.Contains("Sound: Title1", play.Take());
            Assert.True(Play.Get<Animator>("TitleCharacter").GetBool("Speaking"));
            play.Do("wait 0.8");
            Assert.False(Play.Get<Animator>("TitleCharacter").GetBool("Speaking"));
        }
    }
}
