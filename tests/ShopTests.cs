/*
 * Checks shop purchases and the skip flows through Play, comparing on-screen text with the
 * PlayerPrefs values the purchases write. Coins begin at 10 in a fresh game: one upgrade costing 5
 * leaves 5, and the next costs 10, so it fails.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void UpgradesSpendTheirCostUpToMaxAndFailWhenCoinsAreShort()
    {
        using (var play = new Play())
        {
            play.Do("tap Shop");
            Assert.Equal("5", Play.Text("AccelUpgradeCost"));
            Assert.Equal("( 0 of 4 )", Play.Text("AccelUpgradeCount"));
            play.Take();
            play.Do("tap AccelUpgrade");
            Assert.Contains("Sound: Purchase", play.Take());
            Assert.Equal("5", Play.Text("CoinsText"));
            // Each accel step adds 2 to timerTime: 12 now, with 14 shown as next, and 18 after
            // three more steps reach the cap at 4 of 4.
            Assert.Equal(12f, PlayerPrefs.GetFloat("timerTime"));
            Assert.Equal(1, PlayerPrefs.GetInt("AccelUpgradeindex"));
            Assert.Equal("12", Play.Text("AccelUpgradeValue"));
            Assert.Equal("14", Play.Text("AccelUpgradeNext"));
            Assert.Equal("10", Play.Text("AccelUpgradeCost"));
            play.Do("tap AccelUpgrade");
            Assert.Contains("Sound: PurchaseFailed", play.Take());
            Assert.Equal("5", Play.Text("CoinsText"));

            PlayerPrefs.SetInt("coins", 200);
            // Coins are written straight to PlayerPrefs, so the relaunch makes the game load the
            // new balance of 200.
            play.Do("relaunch", "tap Shop");
            Assert.Equal("12", Play.Text("AccelUpgradeValue"));
            play.Do("tap AccelUpgrade", "tap AccelUpgrade", "tap AccelUpgrade");
            Assert.Equal("Max", Play.Text("AccelUpgradeNext"));
            Assert.Equal("N/A", Play.Text("AccelUpgradeCost"));
            Assert.Equal(18f, Play.Game.timerTime);
            // The three remaining accel steps cost 70 in total, taking 200 down to 130.
            Assert.Equal("130", Play.Text("CoinsText"));
            play.Take();
            play.Do("tap AccelUpgrade");
            // Tapping a maxed upgrade must log no error and spend nothing.
            Assert.DoesNotContain("Error", play.Take());
            Assert.Equal("130", Play.Text("CoinsText"));

            play.Do("tap LivesUpgrade", "tap CutterUpgrade");
            Assert.Equal(2, PlayerPrefs.GetInt("bonusLives"));
            Assert.Equal(30, PlayerPrefs.GetInt("bitCutPercent"));
            play.Do("tap SkipPack", "tap SkipPack");
            Assert.Equal(3, PlayerPrefs.GetInt("skipsAvailable"));
            Assert.Equal("3 Skips Remaining", Play.Text("SkipCountText"));
            Assert.Equal("10", Play.Text("SkipPackCost"));
            // The lives upgrade, the cutter upgrade and two skip packs cost 30 together, taking
            // 130 down to 100 and raising skips to 3.
            Assert.Equal("100", Play.Text("CoinsText"));
            play.Take();
            play.Do("tap CoinPack");
            Assert.Contains("Sound: CoinPack", play.Take());

            play.Do("tap ShopClose");
            Assert.Equal(GameController.ScreenState.TitleActive, Play.Game.screenState);
        }
    }

    [Fact]
    public void SkipButtonSpendsASkipStartsItsCooldownAndSkipsTheLevel()
    {
        using (var play = new Play())
        {
            // The fresh game has one skip, and the skip button is only used here after a life is
            // lost.
            play.StartFirstGame().LoseLife();
            play.Do("tap SkipButton");
            Assert.True(Play.Visible("SkipPromptYes"));
            play.Do("tap SkipPromptNo");
            Assert.False(Play.Active("SkipPromptYes"));

            play.Do("tap SkipButton", "tap SkipPromptYes");
            Assert.Equal(0, Play.Game.skipsAvailable);
            Assert.Equal(0, PlayerPrefs.GetInt("skipsAvailable"));
            Assert.Equal("0 Skips Remaining", Play.Text("SkipRemainingText"));
            // Using a skip stores a nonzero cooldown stop time, awards no bit points and moves
            // ActiveLevel to 2.
            Assert.True(PlayerPrefs.GetInt("skipTimerStop") > 0);
            Assert.True(Play.Visible("Next"));
            Assert.Equal("100 Possible / Skip Used! = +0 Bit Points", Play.Text("BitPointsEarnedText"));
            Assert.Equal(2, PlayerPrefs.GetInt("ActiveLevel"));
            play.Do("wait 0.1");
            // Compared to one decimal place, the cooldown line is still near full scale shortly
            // after the skip, and the button is greyed out.
            Assert.Equal(1f, CommandDriver.Named("SkipTimerLine").transform.localScale.x, 1);
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Play.Get<SpriteRenderer>("SkipButtonBackground").color);

            play.Do("tap Next", "wait 3.2").LoseLife().Do("tap SkipButton");
            // With no skips left and the cooldown running, the skip button no longer opens its
            // prompt.
            Assert.False(Play.Active("SkipPromptYes"));

            play.Do("tap SkipLevelAssist");
            Assert.True(Play.Visible("AssistPromptYes"));
            play.Do("tap AssistPromptYes");
            Assert.Equal("0 Skips Remaining", Play.Text("AssistCountText"));
            // The level assist keeps its own count and timer under keys suffixed with its name,
            // and using it advances ActiveLevel to 3.
            Assert.Equal(0, PlayerPrefs.GetInt("assistCountSkipLevelAssist"));
            Assert.True(PlayerPrefs.GetInt("timerStopSkipLevelAssist") > 0);
            Assert.Equal("100 Possible / Skip Used! = +0 Bit Points", Play.Text("BitPointsEarnedText"));
            Assert.Equal(3, PlayerPrefs.GetInt("ActiveLevel"));
            play.Do("wait 0.1");
            Assert.Equal(1f, CommandDriver.Named("AssistTimerLine").transform.localScale.x, 1);
        }
    }
}
