/*
 * Drives the tutorial, settings and rate screens through taps, then checks the screen state, which
 * icons and buttons show, what was printed and what PlayerPrefs holds. Each test starts from a
 * fresh first launch made by Play, so no saved settings or levels carry over from one test to the
 * next.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TutorialScrollsWithinItsLimitsAndClosesToTheTitle()
    {
        using (var play = new Play())
        {
            play.Do("tap Tutorial");
            Assert.Equal(GameController.ScreenState.TutorialActive, Play.Game.screenState);
            Assert.True(Play.Visible("TutorialClose"));
            var text = CommandDriver.Named("TutorialText").transform;
            // Three taps each way end at 20 and then at 0, the positions the scrolling is expected
            // to stop at.
            play.Do("tap TutorialUp", "tap TutorialUp", "tap TutorialUp");
            Assert.Equal(20, text.position.y);
            play.Do("tap TutorialDown", "tap TutorialDown", "tap TutorialDown");
            Assert.Equal(0, text.position.y);
            // Start is tapped while the tutorial is open to show that it does not leave the
            // tutorial state.
            play.Do("tap Start");
            Assert.Equal(GameController.ScreenState.TutorialActive, Play.Game.screenState);

            play.Do("tap TutorialClose");
            Assert.Equal(GameController.ScreenState.TitleActive, Play.Game.screenState);
            Assert.False(Play.Visible("TutorialClose"));
        }
    }

    [Fact]
    public void SettingsToggleAudioAndMusicAndKeepThemAcrossARelaunch()
    {
        using (var play = new Play())
        {
            play.Do("tap Settings");
            Assert.True(Play.Active("AudioOnIcon"));
            Assert.False(Play.Active("AudioOffIcon"));
            play.Take();
            // Turning audio off also silences the toggle's own button sound, so Button2 is missing
            // from what was printed since the Take above.
            play.Do("tap AudioToggle");
            Assert.True(Play.Active("AudioOffIcon"));
            Assert.False(Play.Active("AudioOnIcon"));
            Assert.DoesNotContain("Sound: Button2", play.Take());
            play.Do("tap MusicToggle");
            Assert.Contains("Music stops", play.Take());
            Assert.True(Play.Active("MusicOffIcon"));
            play.Do("tap SettingsClose");
            Assert.Equal(GameController.ScreenState.TitleActive, Play.Game.screenState);

            // The relaunch keeps PlayerPrefs, so both settings come back off: no music at
            // start-up, both off icons showing, and no title sound even at 5.1 seconds.
            play.Do("relaunch");
            Assert.DoesNotContain("Music plays", play.Take());
            Assert.True(Play.Active("AudioOffIcon"));
            Assert.True(Play.Active("MusicOffIcon"));
            play.Do("wait 5.1");
            Assert.DoesNotContain("Sound: Title1", play.Take());

            // Audio is turned back on by the last tap, so the Button2 sound expected below can
            // only come once audio is on, as its absence at the earlier toggle showed.
            play.Do("tap Settings", "tap MusicToggle", "tap AudioToggle");
            string text = play.Take();
            Assert.Contains("Music plays", text);
            Assert.Contains("Sound: Button2", text);
            Assert.True(Play.Active("MusicOnIcon"));
        }
    }

    [Fact]
    public void RateScreenComesAfterMoreThanTenFailedLevels()
    {
        using (var play = new Play())
        {
            play.StartFirstGame();
            // Each outer pass loses all five lives and fails level 1 once. After ten such
            // failures, the level is cleared, and Next brings up the rate screen instead of going
            // on.
            for (int level = 0; level < 10; level++)
            {
                for (int life = 0; life < 5; life++)
                {
                    play.LoseLife().Do("tap TryAgain", "wait 3.2");
                }
            }
            play.ClearLevel().Do("tap Next");
            Assert.True(Play.Visible("RateYes"));
            Assert.Equal(2, PlayerPrefs.GetInt("rateScreenScheduler"));
            play.Do("wait 1");
            // A second after Next, the level text still reads Level 1, so the move to level 2
            // waits for the choice on the rate screen and comes 3.2 seconds after RateYes.
            Assert.Equal("Level 1", Play.Text("LevelText"));
            Assert.Equal(GameController.ScreenState.RateActive, Play.Game.screenState);
            play.Take();

            play.Do("tap RateYes");
            Assert.Contains("Open URL: https://example.com/rate", play.Take());
            // Coins start at 10 and a cleared level gives 15 in PlayTests. If the failures leave
            // coins unchanged, the 40 expected here means RateYes adds 25.
            Assert.Equal("40", Play.Text("CoinsText"));
            Assert.Equal(0, PlayerPrefs.GetInt("canShowRateScreen"));
            Assert.False(Play.Visible("RateYes"));
            play.Do("wait 3.2");
            Assert.Equal("Level 2", Play.Text("LevelText"));
            Assert.Equal(GameController.GameState.GameActive, Play.Game.gameState);
        }
    }
}
