/*
 * Drives the game through scripted Play commands and checks what happens when each gift prize is
 * accepted or declined. Open makes a gift open and then fixes which prize is showing, so each test
 * picks prize indices itself. After each choice a resume countdown runs, so the tests wait 3.1 s
 * before they open the next gift. Each Play is disposed by its using block when the test ends.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class PrizeTests
{
    // A gift pickup shows a random prize; the test puts the one it plays in its place.
    static void Open(Play play, int prize)
    {
        GiftTarget.instance.powerupIndex = 4;
        // Hitting the gift target with GoodBit and waiting 1.1 s gives the gift time to open
        // before its prizes are touched.
        play.Do("hit GoodBit GiftTarget", "wait 1.1");
        // Every prize is hidden first so only the chosen one is active, because the tests later
        // assert that the chosen prize hides after a tap.
        foreach (GameObject shown in Gift.instance.Prizes)
        {
            shown.SetActive(false);
        }
        typeof(Gift).GetField("randomPrize", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Gift.instance, prize);
        Gift.instance.Prizes[prize].SetActive(true);
    }

    [Fact]
    public void CoinLifeShieldAndDeclinePrizesGiveTheirDueAndResumePlay()
    {
        using (var play = new Play())
        {
            play.StartFirstGame();
            Open(play, 0);
            play.Do("tap AcceptGift");
            Assert.Equal("20", Play.Text("CoinsText"));
            Assert.False(Play.Active("CoinPrize"));
            // The countdown text together with timeScale returning to 1 after 3.1 s shows that
            // accepting paused play and then resumed it.
            Assert.Equal("Resuming in...3", Play.Text("TimerText"));
            play.Do("wait 3.1");
            Assert.Equal(1, Time.timeScale);

            Open(play, 1);
            Assert.Equal("I'm Awesome", Play.Text("AcceptText"));
            play.Do("tap AcceptGift", "wait 3.1").LoseLife().Do("tap TryAgain", "wait 3.2");
            Open(play, 1);
            Assert.Equal("Absolutely!", Play.Text("AcceptText"));
            Assert.Equal("Don't need it", Play.Text("DeclineText"));
            play.Do("tap AcceptGift");
            Assert.Equal(5, Play.Game.lives);
            Assert.False(Play.Active("LifePrize"));
            play.Do("wait 3.1");

            Open(play, 2);
            play.Do("tap AcceptGift");
            Assert.True(Play.Active("ShieldSprite"));
            Assert.False(Play.Active("ShieldPrize"));
            play.Do("wait 3.1");

            Open(play, 6);
            // Draining the log here means the next Take holds only what the decline tap produced.
            play.Take();
            play.Do("tap DeclineGift");
            Assert.Contains("Sound: ButtonUp", play.Take());
            Assert.False(Play.Active("DealPrize"));
            play.Do("wait 3.1");
            Assert.Equal(GameController.GameState.GameActive, Play.Game.gameState);
        }
    }

    [Fact]
    public void HalfAndAllBitsPrizesBreakBits()
    {
        using (var play = new Play())
        {
            play.StartFirstGame().ClearRound();
            Open(play, 3);
            play.Do("tap AcceptGift");
            Assert.False(Play.Active("HalfPrize"));
            Assert.Equal(2, Play.Game.NumberOfBits);
            // After 5.1 s, two bits remain active and GoodBit is no longer kinematic, so play has
            // moved on with half the bits.
            play.Do("wait 5.1");
            Assert.Equal(2, BitsManager.instance.allBits.FindAll(bit => bit.activeSelf).Count);
            Assert.False(Play.Get<Rigidbody2D>("GoodBit").isKinematic);

            Open(play, 4);
            play.Do("tap AcceptGift");
            Assert.False(Play.Active("AllBitsPrize"));
            // Unlike the other prizes, accepting all bits leaves the game active. The bits vanish
            // within 2.1 s, and 4.7 s later the bit count reads 8.
            Assert.Equal(GameController.GameState.GameActive, Play.Game.gameState);
            play.Do("wait 2.1");
            Assert.DoesNotContain(BitsManager.instance.allBits, bit => bit.activeSelf);
            play.Do("wait 4.7");
            Assert.Equal("8 Bits", Play.Text("BitsText"));
        }
    }

    [Fact]
    public void SkipPrizeEndsTheLevelAndTheDealPausesTheGame()
    {
        using (var play = new Play())
        {
            play.StartFirstGame();
            Open(play, 6);
            play.Do("tap AcceptGift");
            Assert.False(Play.Active("DealPrize"));
            // The deal prize waits on a Resume button instead of counting down on its own.
            Assert.True(Play.Visible("Resume"));
            play.Do("tap Resume", "wait 3.1");

            Open(play, 5);
            play.Do("tap AcceptGift");
            Assert.False(Play.Active("SkipPrize"));
            Assert.True(Play.Visible("Next"));
            Assert.Equal("You made it to level 2", Play.Text("NextLevelText"));
        }
    }
}
