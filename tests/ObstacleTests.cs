/*
 * Puts the game at a chosen saved level and checks how each obstacle acts on the bits through hit,
 * leave and wait commands sent by object name. AtLevel saves the level only after the first
 * launch, so the relaunch starts there. Each test then waits out the launch countdown before any
 * contact. Velocities are read before and after a command, so a comparison measures only what that
 * obstacle changed.
 */
using UnityEngine;
using Xunit;

public class ObstacleTests
{
    /// <summary>
    /// The first launch has already saved its default level, so only the relaunch picks up this
    /// one. Start and TutorialClose are then tapped as on a first game, and the 0.1 second wait
    /// lets the level be built.
    /// </summary>
    static Play AtLevel(int level)
    {
        var play = new Play();
        PlayerPrefs.SetInt("ActiveLevel", level);
        play.Do("relaunch", "tap Start", "tap TutorialClose", "wait 0.1");
        return play;
    }

    static Vector2 Velocity(string name)
    {
        return Play.Get<Rigidbody2D>(name).velocity;
    }

    [Fact]
    public void MinesBumperResizersAndExplosionActOnTheBits()
    {
        using (var play = AtLevel(2))
        {
            Assert.True(Play.Active("Obstacles0(Clone)"));
            // The 3.1 seconds cover the three-second launch countdown, after which the bits move
            // and can collide.
            play.Do("wait 3.1");

            // The level's own blast goes off while the bits' colliders are still off; one set off
            // in play pushes the bad bits in range and leaves the good bit alone.
            Vector2 before = Velocity("GoodBit");
            Vector2 bad = Velocity("BadBit(Clone)");
            // The tag is set before the wait, which is when the blast gets to run.
            var blast = new GameObject("Blast").AddComponent<explode>();
            blast.tagAffectedByExplosion = "Bits";
            play.Do("wait 0.1");
            Assert.NotEqual(bad, Velocity("BadBit(Clone)"));
            Assert.Equal(before, Velocity("GoodBit"));

            play.Take();
            // The explode mine pushes the good bit and switches off its wall and its own collider,
            // and its whole group is gone within 0.6 seconds.
            play.Do("hit GoodBit ExplodeMine");
            Assert.Contains("Sound: MineExplode", play.Take());
            Assert.NotEqual(before, Velocity("GoodBit"));
            Assert.False(Play.Active("ExplodeMineWall"));
            Assert.False(Play.Hittable("ExplodeMine"));
            play.Do("wait 0.6");
            Assert.False(Play.Active("ExplodeMineGroup"));

            before = Velocity("BadBit(Clone)");
            // The freeze mine stops every bit, not only the one that touched it. The bits are
            // released between 2.9 and 3.6 seconds later, with the same velocity they had before
            // the hit.
            play.Do("hit BadBit(Clone) FreezeMine");
            Assert.True(Play.Get<Rigidbody2D>("BadBit(Clone)").isKinematic);
            Assert.True(Play.Get<Rigidbody2D>("GoodBit").isKinematic);
            Assert.True(Play.Active("FreezeSprite"));
            play.Do("wait 2.9");
            Assert.True(Play.Get<Rigidbody2D>("BadBit(Clone)").isKinematic);
            play.Do("wait 0.7");
            Assert.False(Play.Get<Rigidbody2D>("BadBit(Clone)").isKinematic);
            Assert.Equal(before, Velocity("BadBit(Clone)"));
            Assert.False(Play.Active("FreezeSprite"));
            Assert.False(Play.Active("FreezeMineGroup"));

            before = Velocity("GoodBit");
            // The bumper adds a push of length 10 along (1, 2): 10 / √5 ≈ 4.47 across and 8.94 up,
            // checked to two decimals.
            play.Do("hit GoodBit Bumper");
            Vector2 push = Velocity("GoodBit") - before;
            Assert.Equal(4.47f, push.x, 2);
            Assert.Equal(8.94f, push.y, 2);
            Assert.Contains("BumpAnim", Play.Get<Animator>("BumperSprite").triggers);
            Assert.Contains("Sound: Bumper", play.Take());

            // The scale is read only after the whole run of hits, so the two checks below pin down
            // where five expansions, and then eight shrinks, leave the bit.
            for (int i = 0; i < 5; i++)
            {
                play.Do("hit BadBit(Clone) Expander");
            }
            Assert.Equal(2f, CommandDriver.Named("BadBit(Clone)").transform.localScale.x);
            for (int i = 0; i < 8; i++)
            {
                play.Do("hit BadBit(Clone) Shrinker");
            }
            Assert.Equal(0.25f, CommandDriver.Named("BadBit(Clone)").transform.localScale.x);
        }
    }

    [Fact]
    public void MineWallsDarkenToTheirLastColourThenGo()
    {
        using (var play = AtLevel(2))
        {
            // Each hit darkens the wall's colour; the first leaves red at 1 - 0.18 = 0.82.
            play.Do("wait 3.1", "hit GoodBit ExplodeMineWall");
            Assert.Equal(1 - 0.18f, Play.Get<SpriteRenderer>("ExplodeMineWall").color.r, 2);
            // Four more hits make five in all. The wall then has its last colour, with green at
            // 25/255, and its renderer and collider are off.
            for (int i = 0; i < 4; i++)
            {
                play.Do("hit GoodBit ExplodeMineWall");
            }
            Assert.Equal(25 / 255f, Play.Get<SpriteRenderer>("ExplodeMineWall").color.g, 3);
            Assert.False(Play.Get<SpriteRenderer>("ExplodeMineWall").enabled);
            Assert.False(Play.Hittable("ExplodeMineWall"));
        }
    }

    [Fact]
    public void SplitterShieldTogglerWindWarpAndRotatingWall()
    {
        using (var play = AtLevel(1))
        {
            play.Do("wait 3.1");
            Vector2 before = Velocity("BadBit(Clone)");
            // A split adds a second bit, marked isSplit, which moves with the opposite of the
            // first bit's velocity. Hitting the splitter again with the same bit leaves the count
            // at 2.
            play.Do("hit BadBit(Clone) Splitter");
            Assert.Equal(2, BitsManager.instance.allBits.Count);
            Assert.Equal(2, Play.Game.NumberOfBits);
            GameObject copy = BitsManager.instance.allBits[1];
            Assert.True(copy.GetComponent<BitController>().isSplit);
            Assert.Equal(-1 * before, copy.rigidbody2D.velocity);
            play.Do("hit BadBit(Clone) Splitter");
            Assert.Equal(2, Play.Game.NumberOfBits);

            // The zone shields the bad bit: a border hit while the shield lasts leaves 2 bits, but
            // one more than 5 seconds later breaks a bit and leaves 1.
            play.Do("hit BadBit(Clone) UnbreakableZone");
            Assert.True(Play.Active("ShieldSprite"));
            play.Do("hit BadBit(Clone) BorderTop");
            Assert.Equal(2, Play.Game.NumberOfBits);
            play.Do("wait 5.1", "hit BadBit(Clone) BorderTop");
            Assert.Equal(1, Play.Game.NumberOfBits);

            // The toggler moves by itself. A hit on Wall leaves it a trigger with startOff set, a
            // second hit still leaves it a trigger, and a hit on WallStartOff makes that wall
            // solid.
            Assert.False(Play.Get<Rigidbody2D>("WallToggler").isKinematic);
            Assert.True(Velocity("WallToggler").magnitude > 0);
            play.Do("hit WallToggler Wall");
            Assert.True(Play.Get<BoxCollider2D>("Wall").isTrigger);
            Assert.True(Play.Get<WallManager>("Wall").startOff);
            play.Do("hit WallToggler Wall");
            Assert.True(Play.Get<BoxCollider2D>("Wall").isTrigger);
            play.Do("hit WallToggler WallStartOff");
            Assert.False(Play.Get<BoxCollider2D>("WallStartOff").isTrigger);

            // One second of play turns the wall by 45 degrees in the negative direction, compared
            // to one decimal place.
            float angle = CommandDriver.Named("RotatingWall").transform.eulerAngles.z;
            play.Do("wait 1");
            Assert.Equal(angle - 45, CommandDriver.Named("RotatingWall").transform.eulerAngles.z, 1);

            copy = CommandDriver.Named("BadBit(Clone)");
            before = copy.rigidbody2D.velocity;
            // A second in the wind adds 6 to the vertical velocity, and the next wait shows that
            // the gain stays after the bit leaves the zone.
            play.Do("hit BadBit(Clone) WindZone", "wait 1", "leave BadBit(Clone) WindZone");
            Assert.Equal(before.y + 6, copy.rigidbody2D.velocity.y, 1);
            play.Do("wait 1");
            Assert.Equal(before.y + 6, copy.rigidbody2D.velocity.y, 1);

            play.Take();
            // The printed point is the midpoint of the bit's position after the warp and (1.2, 0).
            // For a bit at (0.8, 2), that is (1.00, 1.00) in Vector2's two-decimal format.
            play.Do("hit BadBit(Clone) WarpA");
            Vector3 bit = copy.transform.position;
            Assert.Contains(new Vector2((bit.x + 1.2f) / 2, bit.y / 2).ToString(), play.Take());

            // Losing the good bit on the border makes the toggler kinematic, which stops it.
            play.Do("hit GoodBit BorderTop");
            Assert.True(Play.Get<Rigidbody2D>("WallToggler").isKinematic);
        }
    }
}
