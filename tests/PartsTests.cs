/*
 * Checks smaller parts of the game: the leaderboard and share buttons on the next-level screen,
 * jumping to a level by typing its number on the keypad, a sprite that fades each time it is
 * enabled, sorting layers on the background and the bits, the website button, and a manager object
 * whose presence depends on the platform.
 */
using UnityEngine;
using Xunit;

public class PartsTests
{
    [Fact]
    public void NextLevelScreenOpensTheLeaderboardAndSharesTheScore()
    {
        using (var play = new Play())
        {
            // Losing a life and then accepting the skip prompt reaches the next-level screen for
            // level 2 without clearing level 1, so the shared message names level 2 with a total
            // score of 0.
            play.StartFirstGame().LoseLife().Do("tap SkipButton", "tap SkipPromptYes");
            play.Take();
            play.Do("tap Leaderboard");
            string text = play.Take();
            Assert.Contains("Analytics event LeaderBoard: ViewLeaderBoard=1", text);
            Assert.Contains("Leaderboard opens", text);
            Assert.Contains("Sound: ButtonUp", text);

            play.Do("tap Twitter", "tap Facebook");
            text = play.Take();
            Assert.Contains("Post to Twitter: I made it to level 2 on 64 Bits with a total score of 0! Beat that!! #64Bits - https://example.com/share", text);
            Assert.Contains("Analytics event ShareTwitter: ShareTwitter=1", text);
            Assert.Contains("Post to Facebook: I made it to level 2", text);
            Assert.Contains("Analytics event ShareFacebook: ShareFacebook=1", text);
        }
    }

    [Fact]
    public void KeypadDigitsStartThatLevelOneSecondAfterTheLast()
    {
        using (var play = new Play())
        {
            // Digits typed less than a second apart join into one code, so 1 and then 2 make 12.
            // The jump happens between 0.9 and 1.1 seconds after the last digit, and the code is
            // then emptied.
            play.StartFirstGame().Do("key Keypad1", "wait 0.5", "key Keypad2", "wait 0.9");
            Assert.Equal("Level 1", Play.Text("LevelText"));
            play.Do("wait 0.2");
            Assert.Equal("Level 12", Play.Text("LevelText"));
            Assert.True(Play.Active("Obstacles0(Clone)"));
            Assert.Equal(string.Empty, Play.Get<LevelJumper>("LevelJumper").levelCode);
        }
    }

    [Fact]
    public void SmallPartsFadeSortOpenAndStart()
    {
        using (var play = new Play())
        {
            Assert.Equal("Background", Play.Get<Renderer>("Background").sortingLayerName);
            Assert.Equal(-1, Play.Get<Renderer>("Background").sortingOrder);
            Assert.True(Play.Active("PlatformManager"));
            Assert.Equal(1f, Play.Get<SpriteRenderer>("FadingSprite").color.a);
            // The sprite goes from opaque to clear within 3.1 seconds, and switching its object
            // off and on starts the fade again from 1.
            play.Do("wait 3.1");
            Assert.Equal(0f, Play.Get<SpriteRenderer>("FadingSprite").color.a);
            GameObject fader = CommandDriver.Named("FadingSprite");
            fader.SetActive(false);
            fader.SetActive(true);
            Assert.Equal(1f, Play.Get<SpriteRenderer>("FadingSprite").color.a);
            play.Do("wait 3.1");
            Assert.Equal(0f, Play.Get<SpriteRenderer>("FadingSprite").color.a);

            play.Take();
            play.Do("tap Website");
            Assert.Contains("Open URL: https://example.com", play.Take());

            play.StartFirstGame();
            Assert.Equal("Bits", Play.Get<TrailRenderer>("GoodBit").sortingLayerName);
            Assert.Equal(1, Play.Get<TrailRenderer>("GoodBit").sortingOrder);
            Assert.Equal("Bits", Play.Get<Renderer>("GoodBit").sortingLayerName);

            // The platform manager reads the flag of the platform it runs on, not Android's.
            Application.platform = RuntimePlatform.IPhonePlayer;
            play.Do("relaunch");
            Application.platform = RuntimePlatform.Android;
            // The platform is changed only for the relaunch and set back right after, so the
            // manager's absence reflects what happened at launch on the other platform.
            Assert.False(Play.Active("PlatformManager"));
        }
    }
}
