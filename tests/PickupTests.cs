/*
 * Sets the single pickup target's powerupIndex before each touch by the good bit: -1 gives a coin,
 * and 0 to 4 give power-ups. The checks cover the coin count, a life given back, a shield, a
 * paused prize choice, fewer bits with a short freeze, and a skip to the next level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests
{
    /// <summary>
    /// The index is set before the hit, so the touch takes that pickup rather than whatever the
    /// target held.
    /// </summary>
    static void Touch(Play play, int powerup)
    {
        GiftTarget.instance.powerupIndex = powerup;
        play.Do("hit GoodBit GiftTarget");
    }

    [Fact]
    public void GoodBitTakesTheCoinOrPowerUpAndTheTargetHides()
    {
        using (var play = new Play())
        {
            play.StartFirstGame();
            play.Take();
            Touch(play, -1);
            Assert.Contains("Sound: CoinHit", play.Take());
            Assert.Equal("11", Play.Text("CoinsText"));
            // After a pickup, the target is moved to x = 1000, away from the play, and its coin is
            // hidden.
            Assert.Equal(1000, GiftTarget.instance.transform.position.x);
            Assert.False(Play.Active("Coin"));

            play.LoseLife().Do("tap TryAgain", "wait 3.2");
            Touch(play, 2);
            Assert.Equal(5, Play.Game.lives);
            // The show output writes lives as "LifeIcon x" followed by a digit, and that character
            // minus '0' gives the count: here 5, once the life lost above is given back.
            Assert.Equal(5, play.Show().Split("LifeIcon x")[1][0] - '0');

            Touch(play, 3);
            Assert.True(Play.Active("ShieldSprite"));
            play.Do("hit GoodBit BorderTop", "wait 2");
            Assert.True(Play.Hittable("GoodBit"));
            Assert.Equal(5, Play.Game.lives);

            Touch(play, 4);
            Assert.Equal(0, Time.timeScale);
            play.Do("wait 1.1");
            Assert.Single(Gift.instance.Prizes, prize => prize.activeSelf);

            // Two cleared rounds from a fresh start leave 7 entries in allBits (1, then 3, then
            // 7), so the drop to 5 shows the power-up's removal of 2.
            play.Do("relaunch").StartFirstGame().ClearRound().ClearRound();
            Assert.Equal(7, BitsManager.instance.allBits.Count);
            Touch(play, 1);
            Assert.Equal(5, BitsManager.instance.allBits.Count);
            Assert.True(Play.Get<Rigidbody2D>("GoodBit").isKinematic);
            play.Do("wait 2.1");
            Assert.False(Play.Get<Rigidbody2D>("GoodBit").isKinematic);
            Assert.Equal(5, Play.Game.NumberOfBits);

            Touch(play, 0);
            // The Next button appears between 1.9 and 2.1 seconds after the touch, and level 2 is
            // already saved.
            play.Do("wait 1.9");
            Assert.False(Play.Visible("Next"));
            play.Do("wait 0.2");
            Assert.True(Play.Visible("Next"));
            Assert.Equal(2, PlayerPrefs.GetInt("ActiveLevel"));
        }
    }
}
