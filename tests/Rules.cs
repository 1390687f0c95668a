/*
 * Covers the thresholds, delays, toggles, tag and trigger cases and record rules behind the job
 * tests, mostly as xUnit theories where each InlineData row picks one case. Thing builds a bare
 * object with a 2D collider at another object's position, so a test can make the game meet
 * something of a chosen tag. Sounds counts the printed lines for one clip. As in JobTests, every
 * test starts with Play.Level and drives the game through Play's commands.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class Rules
{
    // An object with a box, placed where the named object is.
    public static GameObject Thing(string name, string tag, string at, bool trigger = false)
    {
        var thing = new GameObject(name) { tag = tag };
        thing.AddComponent<Collider2D>().isTrigger = trigger;
        // The named object must exist, since Find's result is used directly. Placing the thing at
        // that position is how the tests make it meet that object.
        thing.transform.position = Play.Find(at).transform.position;
        return thing;
    }

    /// <summary>
    /// The clip is used as a regular-expression pattern and matched as a prefix, so "corn" would
    /// also count "corn_shot" lines.
    /// </summary>
    static int Sounds(string output, string clip) => Regex.Matches(output, "sound: " + clip).Count;

    /// <summary>
    /// Two clicks bring input back to touch with the touch sprite, so each click flips the setting
    /// once.
    /// </summary>
    [Fact]
    public void InputFlipsOncePerClick()
    {
        Play.Level(1);
        Play.Run("click Input", "click Input");
        Assert.Equal("touch", PlayerPrefs.GetString("input"));
        Assert.Equal("input_touch", Play.Sprite("Input"));
    }

    /// <summary>
    /// A tap at 0.8 s is ignored. A tap at 1.0 s loads the level, and the output of that step and
    /// the next 0.1 s names "level 3" exactly once, so the load is not started twice.
    /// </summary>
    [Fact]
    public void LoadingScreenIgnoresATouchInItsFirstSecondThenLoadsOnce()
    {
        Play.Level(2);
        Play.Run("wait 0.8", "tap Loading");
        Assert.True(Play.Find("Loading"));
        Assert.Single(Regex.Matches(Play.Output("wait 0.2", "tap Loading", "wait 0.1"), "level 3"));
        Assert.True(Play.Find("Player"));
    }

    /// <summary>
    /// Every row ends with the player destroyed and an explosion present. The thing itself is
    /// expected to survive except for bulletEnemy and for a trigger enemy: ("object", false) keeps
    /// it, ("enemy", true) removes it.
    /// </summary>
    [Theory]
    [InlineData("object", false)]
    [InlineData("enemy", true)]
    [InlineData("enemy", false)]
    [InlineData("bulletEnemy", false)]
    public void PlayerExplodesOnMeeting(string tag, bool trigger)
    {
        Play.Level(3);
        var thing = Thing("thing", tag, "Player", trigger);
        Play.Run("wait 0.1");
        Assert.False(Play.Find("Player"));
        Assert.True(Play.Find("explosion(Clone)"));
        Assert.Equal(tag != "bulletEnemy" && !(tag == "enemy" && trigger), (bool)thing);
    }

    /// <summary>
    /// x 300 is on the left, so unlike the right-side touch in JobTests the player stays below y 4
    /// and unrotated.
    /// </summary>
    [Fact]
    public void SteeringIgnoresTouchesOnTheLeft()
    {
        Play.Level(3);
        var player = Play.Find("Player");
        Play.Run("touch 300 700 1");
        Assert.True(player.transform.position.y < 4);
        Assert.Equal(0f, player.transform.rotation.z);
    }

    /// <summary>
    /// The second tap comes too early and prints nothing; the tap after the further wait fires. For
    /// corn that places the delay between 0.3 and 0.5 s, and for egg between 1.0 and 1.4 s.
    /// </summary>
    [Theory]
    [InlineData("Corn", "corn_shot", "0.3", "0.2")]
    [InlineData("Egg", "egg_falling", "1.0", "0.4")]
    public void ButtonsFireNothingUntilTheirDelayIsOver(string button, string clip, string early, string later)
    {
        Play.Level(3);
        Assert.Equal(1, Sounds(Play.Output("tap " + button, "wait " + early, "tap " + button), clip));
        Assert.Equal(1, Sounds(Play.Output("wait " + later, "tap " + button), clip));
    }

    /// <summary>
    /// Only the row with power and a 1.2 s hold prints corn_burst and fills five slots of
    /// CornFire.clone. Without power, or with a 0.8 s hold, only one slot is filled.
    /// </summary>
    [Theory]
    [InlineData(false, "1.2", false)]
    [InlineData(true, "0.8", false)]
    [InlineData(true, "1.2", true)]
    public void CornBurstNeedsPowerAndAHoldOverASecond(bool power, string hold, bool burst)
    {
        Play.Level(3);
        // Removing PowerUp before the 0.6 s wait means no power can be collected in that row.
        if (!power) Object.DestroyImmediate(Play.Find("PowerUp"));
        Play.Run("wait 0.6");
        var output = Play.Output("hold Corn " + hold, "wait 0.6");
        Assert.Equal(burst, output.Contains("sound: corn_burst"));
        // The cast to object compares plain references, so a slot counts when it holds any object,
        // whatever the engine's own null check would say about it.
        Assert.Equal(burst ? 5 : 1, Play.Get<CornFire>("Corn").clone.Count(c => (object)c != null));
    }

    [Fact]
    public void EggBurstComesOnceTheFirstEggHasWaited()
    {
        Play.Level(3);
        Play.Run("wait 0.6");
        // After 0.6 s, a 1.2 s hold drops one egg. Once 0.8 s more have passed, a 1.5 s hold drops
        // six.
        Assert.Equal(1, Sounds(Play.Output("hold Egg 1.2", "wait 0.6"), "egg_falling"));
        Play.Run("wait 0.8");
        Assert.Equal(6, Sounds(Play.Output("hold Egg 1.5", "wait 0.6"), "egg_falling"));
    }

    [Fact]
    public void EggThatMeetsNoFloorGoesAfterThreeSeconds()
    {
        Play.Level(3);
        Play.Run("tap Egg");
        var egg = Play.Find("egg(Clone)");
        // With gravity off and Destroyer removed, nothing else takes the egg. Its end at exactly 3
        // s comes from its own timeout, which leaves no hole.
        egg.GetComponent<Rigidbody2D>().gravityScale = 0;
        Object.DestroyImmediate(Play.Find("Destroyer"));
        Play.Run("wait 2.9");
        Assert.True(egg);
        Play.Run("wait 0.1");
        Assert.False(egg);
        Assert.False(Play.Find("hole(Clone)"));
    }

    [Fact]
    public void BulletTimeWithoutAChargeDoesNothing()
    {
        Play.Level(3);
        Play.Run("tap TimeButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Get<Animator>("TimeButton").GetBool("Active"));
    }

    /// <summary>
    /// The score moves from 10 by the given points. A positive value shows a score_up popup with
    /// "+5" and a negative one a score_down popup with "-5"; zero shows none. A popup is still
    /// there at 0.9 s and gone by 1.1 s.
    /// </summary>
    [Theory]
    [InlineData(5, "score_up(Clone)", "EfIncrement", "+5")]
    [InlineData(-5, "score_down(Clone)", "EfDecrement", "-5")]
    [InlineData(0, null, null, null)]
    public void IncreaseScoreAddsPointsWithAPopupForOneSecond(int points, string popup, string text, string shown)
    {
        Play.Level(3);
        Manager.currentScore = 10;
        Play.Get<Manager>("Manager").IncreaseScore(points);
        Assert.Equal(10 + points, Manager.currentScore);
        Assert.Equal(popup == null ? 0 : 1, Play.Count("score_up(Clone)") + Play.Count("score_down(Clone)"));
        if (popup == null) return;
        Assert.Equal(shown, Play.Text(text));
        Play.Run("wait 0.9");
        Assert.True(Play.Find(popup));
        Play.Run("wait 0.2");
        Assert.False(Play.Find(popup));
    }

    [Fact]
    public void RecordsAreKeptUnlessReachedOrBeaten()
    {
        // With every record at 100, a run of 50 points lasting about a second reaches none of
        // them. The saved values and best texts stay at 100, and no NewRecord appears.
        foreach (var record in new[] { "High Score", "High Time", "High Distance" }) PlayerPrefs.SetInt(record, 100);
        Play.Level(3);
        Play.Get<Manager>("Manager").IncreaseScore(50);
        Play.Run("wait 1");
        Object.Destroy(Play.Find("Player"));
        Play.Run("wait 2.2");
        Assert.Equal(new[] { 100, 100, 100 }, new[] { PlayerPrefs.GetInt("High Score"), PlayerPrefs.GetInt("High Time"), PlayerPrefs.GetInt("High Distance") });
        Assert.Equal(new[] { "100", "100", "100" }, new[] { Play.Text("BestScore"), Play.Text("BestTime"), Play.Text("BestDistance") });
        Assert.False(Play.Find("NewRecord"));
    }

    /// <summary>
    /// Stages are chosen by exact life values: 14 changes nothing (boss0, no debris). 15 gives
    /// boss1 and two debris, 10 gives boss2, three debris and smoke, and 5 gives boss3, four debris
    /// and smoke2. At 0 the boss is gone within 0.1 s, the score is 100, and there are 3
    /// explosions, 6 debris and an alien.
    /// </summary>
    [Fact]
    public void BossChangesAtFifteenTenAndFiveAndFallsAtZero()
    {
        Play.Level(3);
        var boss = Play.Get<boss>("boss");
        boss.life = 14;
        boss.CheckLife();
        Assert.Equal(("boss0", 0), (Play.Sprite("boss"), Play.Count("debris(Clone)")));
        boss.life = 15;
        boss.CheckLife();
        Assert.Equal(("boss1", 2), (Play.Sprite("boss"), Play.Count("debris(Clone)")));
        boss.life = 10;
        boss.CheckLife();
        Assert.Equal(("boss2", 3, true), (Play.Sprite("boss"), Play.Count("debris(Clone)"), (bool)Play.Find("smoke")));
        boss.life = 5;
        boss.CheckLife();
        Assert.Equal(("boss3", 4, true), (Play.Sprite("boss"), Play.Count("debris(Clone)"), (bool)Play.Find("smoke2")));
        boss.life = 0;
        boss.CheckLife();
        Play.Run("wait 0.1");
        Assert.False(boss);
        Assert.Equal(100, Manager.currentScore);
        Assert.Equal((3, 6, 1), (Play.Count("explosion(Clone)"), Play.Count("debris(Clone)"), Play.Count("alien(Clone)")));
    }

    [Theory]
    [InlineData("BossAtack", 1.8f, true)]
    [InlineData("BossBack", 2f, true)]
    [InlineData("ControlSpeed", 0f, false)]
    public void BossZonesSetItsSpeedAndAttacks(string zone, float speed, bool attacks)
    {
        Play.Level(3);
        var boss = Play.Get<boss>("boss");
        // The boss is first parked at (20, 3, 0) for 0.1 s and canAtack is cleared. That way, the
        // speed and attack flag read after moving it into the zone come from that zone alone.
        boss.transform.position = new Vector3(20, 3, 0);
        Play.Run("wait 0.1");
        boss.canAtack = false;
        boss.transform.position = Play.Find(zone).transform.position;
        Play.Run("wait 0.1");
        Assert.Equal((speed, attacks), (boss.speed, boss.canAtack));
    }

    [Fact]
    public void EnemyGapsShrinkOnceAtEachThreshold()
    {
        Play.Level(3);
        var spawner = Play.Get<SpawnerEnemy>("EnemySpawner");
        // A score of 500 keeps the gaps at (3, 5). At 501, two spawns divide them once, to about
        // (2.31, 4.55). At 1501, two more spawns add two more divisions, giving 3/1.3³ ≈ 1.37 and
        // 5/1.1³ ≈ 3.76.
        Manager.currentScore = 500;
        spawner.Spawn();
        Assert.Equal((3f, 5f), (spawner.spawnMin, spawner.spawnMax));
        Manager.currentScore = 501;
        spawner.Spawn();
        spawner.Spawn();
        Assert.Equal((3 / 1.3f, 5 / 1.1f), (spawner.spawnMin, spawner.spawnMax));
        Manager.currentScore = 1501;
        spawner.Spawn();
        spawner.Spawn();
        Assert.Equal((3 / 1.3f / 1.3f / 1.3f, 5 / 1.1f / 1.1f / 1.1f), (spawner.spawnMin, spawner.spawnMax));
    }

    [Fact]
    public void CleanUpTakesParentsAndOnlyShots()
    {
        Play.Level(3);
        var box = new GameObject("box");
        var lid = Thing("lid", null, "Destroyer");
        lid.transform.parent = box.transform;
        var laser = Thing("laser", "bulletEnemy", "BulletDestroyer");
        var rock = Thing("rock", null, "BulletDestroyer");
        var kept = new GameObject("kept");
        var holder = new GameObject("holder").AddComponent<TimedObjectDestructor>();
        holder.detachChildren = true;
        kept.transform.parent = holder.transform;
        // Destroyer removes the parent box along with lid. At BulletDestroyer the bulletEnemy
        // laser goes but the untagged rock stays. A TimedObjectDestructor with detachChildren set
        // removes its holder by 1.1 s and keeps the child it held.
        Play.Run("wait 1.1");
        Assert.Equal((false, false, false, true), ((bool)box, (bool)lid, (bool)laser, (bool)rock));
        Assert.Equal((false, true), ((bool)holder, (bool)kept));
    }
}
