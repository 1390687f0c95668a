/*
 * Runs one scenario per game feature through Play's text commands. Each test first calls
 * Play.Level, which resets the statics and preferences that outlive a level and loads the level.
 * It then issues commands such as tap, click, touch, hold, wait, key, load and event, and asserts
 * on the named objects, components, preferences and printed lines that follow. Play.Output
 * captures console text, so sounds are checked as "sound: clip" substrings. Spawned copies are
 * found by their "(Clone)" names, and an object that converts to false counts as gone. The tests
 * share global state, so they depend on that reset and on Play disabling parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md, through the example's levels and commands.
public class JobTests
{
    /// <summary>
    /// A single tap turns sound off: the sprite shows sound_off, the next level pauses the
    /// AudioListener, and a corn shot in level 3 prints no sound line. From a fresh menu, two more
    /// taps turn it off and back on, so sound_on returns, the pause is lifted and corn_shot is
    /// printed again. Escape in the menu is expected to ask the host to quit.
    /// </summary>
    [Fact]
    public void SoundSettingIsTappedOffAndOnAndAppliedByTheNextLevels()
    {
        Play.Level(1);
        Play.Run("tap Sound");
        Assert.Equal("sound_off", Play.Sprite("Sound"));
        Play.Run("load 2");
        Assert.True(AudioListener.pause);
        Assert.DoesNotContain("sound:", Play.Output("load 3", "tap Corn"));
        Play.Run("load 1", "tap Sound", "tap Sound");
        Assert.Equal("sound_on", Play.Sprite("Sound"));
        Play.Run("load 2");
        Assert.False(AudioListener.pause);
        Assert.Contains("sound: corn_shot", Play.Output("load 3", "tap Corn"));
        Play.Run("load 1", "key Escape");
        Assert.True(Host.QuitCalled);
    }

    /// <summary>
    /// One click changes the saved input from touch, which Play.Level sets, to joystick. Level 3
    /// then has a Joystick object and no TouchMove. Going back to the menu is expected to reset the
    /// preference to touch.
    /// </summary>
    [Fact]
    public void ControlChosenInTheMenuPicksTheJoystickInTheGame()
    {
        Play.Level(1);
        Play.Run("click Input");
        Assert.Equal("joystick", PlayerPrefs.GetString("input"));
        Assert.Equal("input_joystick", Play.Sprite("Input"));
        Play.Run("load 3");
        Assert.True(Play.Find("Joystick"));
        Assert.False(Play.Find("TouchMove"));
        Play.Run("load 1");
        Assert.Equal("touch", PlayerPrefs.GetString("input"));
    }

    [Fact]
    public void ProgressShowsTheLevelFullyStreamed()
    {
        Play.Level(1);
        Assert.Equal("Level at index 1 has been fully streamed!", Play.Get<GUIText>("Progress").text);
    }

    /// <summary>
    /// The waits add up to 2.9 s, 5.1 s, 7.9 s and 8.1 s. At 2.9 s the Chicken is still there and
    /// no boss clone exists. By 5.1 s it has been replaced by one chickenFly, one boss and five ufo
    /// clones. At 7.9 s the Loading object remains, and by 8.1 s level 3 is in, shown by its
    /// Player.
    /// </summary>
    [Fact]
    public void LoadingScreenFliesByOnceWhenTheChickenGoesAndMovesOnAfterEightSeconds()
    {
        Play.Level(2);
        Play.Run("wait 2.9");
        Assert.True(Play.Find("Chicken"));
        Assert.Equal(0, Play.Count("boss(Clone)"));
        Play.Run("wait 0.2", "wait 2");
        Assert.False(Play.Find("Chicken"));
        Assert.Equal(new[] { 1, 1, 5 }, new[] { Play.Count("chickenFly(Clone)"), Play.Count("boss(Clone)"), Play.Count("ufo(Clone)") });
        Play.Run("wait 2.8");
        Assert.True(Play.Find("Loading"));
        Play.Run("wait 0.2");
        Assert.True(Play.Find("Player"));
    }

    /// <summary>
    /// After 1 s the player is about 2 units along x and has corn power, which tints the Corn
    /// button (1, 0.92, 0.016). By 1.6 s fuel power makes the trail red at emission rate 15, and
    /// the next second moves the player about 4 units. Calm removes the enemy spawner and the boss
    /// so the long touches can't end the run by chance. Ten seconds later fuel is off again (white,
    /// 9) while corn power remains, and 3.2 s more end corn power.
    /// </summary>
    [Fact]
    public void PlayerFliesAndTakesItsPickupsForTheirTime()
    {
        Play.Level(3);
        var player = Play.Find("Player");
        var trail = player.transform.Find("trail").particleSystem;
        Play.Run("wait 1");
        Assert.InRange(player.transform.position.x, 1.95f, 2.1f);
        Assert.True(PlayerController.milhoPower);
        Assert.Equal(new Color(1f, 0.92f, 0.016f, 1f), Play.Get<SpriteRenderer>("Corn").color);
        Play.Run("wait 0.6");
        Assert.Equal((true, Color.red, 15f), (PlayerController.fuelPower, trail.startColor, trail.emissionRate));
        var x = player.transform.position.x;
        Play.Run("wait 1");
        Assert.InRange(player.transform.position.x - x, 3.9f, 4.1f);
        Assert.True(PlayerController.TimeBullet);
        Play.Calm();
        Play.Run("touch 1000 500 10");
        Assert.Equal((false, Color.white, 9f), (PlayerController.fuelPower, trail.startColor, trail.emissionRate));
        Assert.True(PlayerController.milhoPower);
        Play.Run("touch 1000 500 3.2");
        Assert.False(PlayerController.milhoPower);
        Assert.Equal(Color.white, Play.Get<SpriteRenderer>("Corn").color);
        // After 6 s with no touch, the player is expected to be destroyed and an explosion to have
        // appeared.
        Play.Run("wait 6");
        Assert.False(player);
        Assert.True(Play.Find("explosion(Clone)"));
    }

    /// <summary>
    /// A 1 s touch at (1000, 700), on the right of the screen, raises the player to between 4.2 and
    /// 5 in y and tilts it. A tenth of a second later its gravity scale reads 0.05.
    /// </summary>
    [Fact]
    public void TouchOnTheRightSteersThePlayerAndTheControlGoesWithIt()
    {
        Play.Level(3);
        var player = Play.Find("Player");
        Play.Run("touch 1000 700 1");
        Assert.InRange(player.transform.position.y, 4.2f, 5f);
        Assert.NotEqual(0f, player.transform.rotation.z);
        Play.Run("wait 0.1");
        Assert.Equal(0.05f, player.GetComponent<Rigidbody2D>().gravityScale);
        // Away from Manager, which clears its own children when the player goes.
        Play.Find("TouchMove").transform.parent = null;
        // TouchMove has been detached, so Manager's cleanup cannot reach it. If it is gone 0.1 s
        // after the player, it went because of its own reaction to the missing player.
        Object.Destroy(player);
        Play.Run("wait 0.1");
        Assert.False(Play.Find("TouchMove"));
    }

    /// <summary>
    /// One tap prints corn_shot and makes exactly one corn clone at the muzzle's height, to three
    /// decimals. In the next 0.1 s the corn moves about 1 unit along x, roughly 10 units a second.
    /// </summary>
    [Fact]
    public void CornTapFiresOneCornForwardFromTheMuzzle()
    {
        Play.Level(3);
        var muzzle = Play.Find("CornStart").transform.position;
        Assert.Contains("sound: corn_shot", Play.Output("tap Corn"));
        var corn = Play.Find("corn(Clone)");
        Assert.Equal(1, Play.Count("corn(Clone)"));
        Assert.Equal(muzzle.y, corn.transform.position.y, 3);
        var x = corn.transform.position.x;
        Play.Run("wait 0.1");
        Assert.InRange(corn.transform.position.x - x, 0.95f, 1.05f);
    }

    /// <summary>
    /// The egg drifts to lower x within 0.5 s. By 1.5 s it is gone, leaving an explosion 1.425
    /// units above a hole whose y lies between -5 and -4.
    /// </summary>
    [Fact]
    public void EggTapDropsAnEggThatBlastsTheFloorAndLeavesAHole()
    {
        Play.Level(3);
        Assert.Contains("sound: egg_falling", Play.Output("tap Egg"));
        var egg = Play.Find("egg(Clone)");
        var x = egg.transform.position.x;
        Play.Run("wait 0.5");
        Assert.True(egg.transform.position.x < x);
        Play.Run("wait 1");
        Assert.False(egg);
        var blast = Play.Find("explosion(Clone)").transform.position;
        var hole = Play.Find("hole(Clone)").transform.position;
        Assert.Equal(1.425f, blast.y - hole.y, 3);
        Assert.InRange(hole.y, -5f, -4f);
    }

    /// <summary>
    /// After 3 s the isEnable flag on the TimeButton's animator shows that a charge is held. A tap
    /// sets time scale 0.3, camera pitch 0.6 and Active. The desativeSlow animation event restores
    /// both values to 1 and clears isEnable, so the charge is spent.
    /// </summary>
    [Fact]
    public void SlowPickupChargesBulletTimeUntilItsAnimationEnds()
    {
        Play.Level(3);
        Play.Run("wait 3");
        var button = Play.Get<Animator>("TimeButton");
        var sound = Play.Get<AudioSource>("Main Camera");
        Assert.True(button.GetBool("isEnable"));
        Play.Run("tap TimeButton");
        Assert.Equal((0.3f, 0.6f, true), (Time.timeScale, sound.pitch, button.GetBool("Active")));
        Play.Run("event TimeButton desativeSlow");
        Assert.Equal((1f, 1f, false), (Time.timeScale, sound.pitch, button.GetBool("isEnable")));
    }

    /// <summary>
    /// All three records start at 0, so this run sets them. After 1 s the texts read Score 0, Time
    /// 1 and Distance 2m. IncreaseScore(50) shows "+50".
    /// </summary>
    [Fact]
    public void ScoreBoardShowsTheRunAndKeepsTheRecords()
    {
        foreach (var record in new[] { "High Score", "High Time", "High Distance" }) PlayerPrefs.SetInt(record, 0);
        Play.Level(3);
        var manager = Play.Get<Manager>("Manager");
        Play.Run("wait 1");
        Assert.Equal(new[] { "Score: 0", "Time: 1", "Distance: 2m" }, new[] { Play.Text("Score"), Play.Text("Time"), Play.Text("Distance") });
        manager.IncreaseScore(50);
        Assert.Equal("+50", Play.Text("EfIncrement"));
        // 0.1 s after the player is destroyed, Manager has no children and the result texts read 1
        // and 2, but the ScoreBoard object is not there yet. Two seconds later the Score text is
        // gone, and the best texts and saved records hold this run: 50, 1 and 2.
        Object.Destroy(Play.Find("Player"));
        Play.Run("wait 0.1");
        Assert.Equal(0, manager.transform.childCount);
        Assert.Equal(new[] { "1", "2" }, new[] { Play.Text(manager.timeResultObj), Play.Text(manager.distanciaResultObj) });
        Assert.False(Play.Find("ScoreBoard"));
        Play.Run("wait 2");
        Assert.False(Play.Find("Score"));
        Assert.Equal(new[] { "1", "2" }, new[] { Play.Text("BestTime"), Play.Text("BestDistance") });
        Assert.Equal(new[] { 50, 1, 2 }, new[] { PlayerPrefs.GetInt("High Score"), PlayerPrefs.GetInt("High Time"), PlayerPrefs.GetInt("High Distance") });
        // FinalScore counts up: it reads 20 after 2.4 s more and 50 a second later. Play Again
        // reloads level 3, whose new Manager shows 50 in newScore.
        Play.Run("wait 2.4");
        Assert.Equal("20", Play.Text("FinalScore"));
        Play.Run("wait 1");
        Assert.Equal("50", Play.Text("FinalScore"));
        Play.Run("tap Play Again");
        Assert.True(Play.Find("Player"));
        Assert.Equal("50", Play.Text(Play.Get<Manager>("Manager").newScore));
    }

    /// <summary>
    /// The boss starts able to attack. One corn fired during a 1.5 s touch leaves boss life at 19
    /// and no corn clone remains. After 2.6 s more, the first laser is unrotated at y 3; 2 s later
    /// some laser is turned about 30 degrees around z.
    /// </summary>
    [Fact]
    public void BossAttacksFromItsZoneAndLosesALifeToEachCorn()
    {
        Play.Level(3);
        var boss = Play.Get<boss>("boss");
        Assert.True(boss.canAtack);
        Play.Run("tap Corn", "touch 1000 500 1.5");
        Assert.Equal(19, boss.life);
        Assert.Equal(0, Play.Count("corn(Clone)"));
        Play.Run("touch 1000 500 2.6");
        var first = Play.Find("laser(Clone)").transform;
        Assert.Equal((Quaternion.identity, 3f), (first.rotation, first.position.y));
        Play.Run("touch 1000 500 2");
        Assert.Contains(Host.Objects, g => g.name == "laser(Clone)" && g.transform.eulerAngles.z > 29 && g.transform.eulerAngles.z < 31);
    }

    /// <summary>
    /// No enemy appears during the first 5.9 s, and one exists by 6.1 s. An unrotated enemy is
    /// expected at a y between -3 and 4, a turned one at y 0. By 11.1 s there are two or three
    /// enemies.
    /// </summary>
    [Fact]
    public void EnemiesComeEveryFewSecondsAtARandomHeightOrTurned()
    {
        Play.Level(3);
        Play.Run("touch 1000 500 5.9");
        Assert.Equal(0, Play.Count("enemy(Clone)"));
        Play.Run("touch 1000 500 0.2");
        var enemy = Play.Find("enemy(Clone)").transform;
        Assert.True(enemy.rotation.Equals(Quaternion.identity) ? enemy.position.y >= -3 && enemy.position.y <= 4 : enemy.position.y == 0);
        Play.Run("touch 1000 500 5");
        Assert.InRange(Play.Count("enemy(Clone)"), 2, 3);
    }

    /// <summary>
    /// After 0.1 s there is one barn or fence, one mountain, one corn pickup and three floor tiles.
    /// At 0.6 s there are two pickups, and the spawner's rand lies in 0..4, inclusive as InRange
    /// is. At 4.6 s there are two or three barns or fences, while the floor stays at three tiles.
    /// </summary>
    [Fact]
    public void FarmBackgroundPickupsAndFloorKeepComing()
    {
        Play.Level(3);
        Play.Run("wait 0.1");
        Assert.Equal(new[] { 1, 1, 1, 3 }, new[] { Play.Count("barn(Clone)") + Play.Count("fence(Clone)"),
            Play.Count("mountain(Clone)"), Play.Count("corn_pickup(Clone)"), Play.Count("floor(Clone)") });
        Play.Run("wait 0.5");
        Assert.Equal(2, Play.Count("corn_pickup(Clone)"));
        Assert.InRange(Play.Get<Respawner>("PickupSpawner").rand, 0, 4);
        Play.Run("wait 4");
        Assert.InRange(Play.Count("barn(Clone)") + Play.Count("fence(Clone)"), 2, 3);
        Assert.Equal(3, Play.Count("floor(Clone)"));
    }

    /// <summary>
    /// After 1 s the sky's texture offset x equals time × 0.1 modulo 1, to five decimals. The floor
    /// tile has moved by -0.046 × 60 = -2.76 units, the hills have moved to higher x and the cloud
    /// sits at x -5.
    /// </summary>
    [Fact]
    public void SceneryMovesWithTheGame()
    {
        Play.Level(3);
        var floor = Play.Find("floor(Clone)").transform;
        var hills = Play.Find("Hills").transform;
        var cloud = Play.Find("Cloud").transform;
        var (floorX, hillsX) = (floor.position.x, hills.position.x);
        Play.Run("wait 1");
        Assert.Equal(Time.time * 0.1f % 1, Play.Get<SpriteRenderer>("Sky").material.mainTextureOffset.x, 5);
        Assert.Equal(-0.046f * 60, floor.position.x - floorX, 3);
        Assert.True(hills.position.x > hillsX);
        Assert.Equal(-5f, cloud.position.x, 1);
        // By 3.5 s the first floor tile is gone, and the cloud is back at x 14..17 and y 0..4.
        // Once the player is destroyed, the hills stop: two readings 0.5 s apart are equal.
        Play.Run("wait 2.5");
        Assert.False(floor);
        Assert.InRange(cloud.position.x, 14f, 17f);
        Assert.InRange(cloud.position.y, 0f, 4f);
        Object.Destroy(Play.Find("Player"));
        Play.Run("wait 0.1");
        hillsX = hills.position.x;
        Play.Run("wait 0.5");
        Assert.Equal(hillsX, hills.position.x);
    }

    /// <summary>
    /// After 1 s the camera is 2.5 to 3 units ahead of the player in x. Escape loads the menu,
    /// which the test recognises by its Sound button.
    /// </summary>
    [Fact]
    public void CameraFollowsThePlayerAndEscapeGoesToTheMenu()
    {
        Play.Level(3);
        Play.Run("wait 1");
        Assert.InRange(Play.Find("Main Camera").transform.position.x - Play.Find("Player").transform.position.x, 2.5f, 3f);
        Play.Run("key Escape");
        Assert.True(Play.Find("Sound"));
    }

    /// <summary>
    /// The target is turned 90 degrees about y, so its forward is +x. After 4 s the follower
    /// settles 10 units behind it along that forward and 5 units above, at (-10, 5, 0) rounded to
    /// one decimal, with the same 90 degree yaw.
    /// </summary>
    [Fact]
    public void SmoothFollowSettlesBehindAndAboveItsTarget()
    {
        Play.Level(1);
        var target = new GameObject("target").transform;
        target.rotation = Quaternion.Euler(0, 90, 0);
        var follower = new GameObject("follower").AddComponent<SmoothFollow>();
        follower.target = target;
        Play.Run("wait 4");
        var at = follower.transform.position;
        Assert.Equal((-10f, 5f, 0f), ((float)System.Math.Round(at.x, 1), (float)System.Math.Round(at.y, 1), (float)System.Math.Round(at.z, 1)));
        Assert.Equal(90f, follower.transform.eulerAngles.y, 1);
    }

    /// <summary>
    /// A target at (10, 0, 0) lies along +x from the origin, a yaw of 90 degrees. After 0.1 s the
    /// rigidbody's rotation is frozen and the looker is partway there, at 30 to 80 degrees. After
    /// 1.1 s it is within half a degree of 90.
    /// </summary>
    [Fact]
    public void SmoothLookAtTurnsTowardsItsTarget()
    {
        Play.Level(1);
        var target = new GameObject("target").transform;
        target.position = new Vector3(10, 0, 0);
        var looker = new GameObject("looker");
        var body = looker.AddComponent<Rigidbody>();
        looker.AddComponent<SmoothLookAt>().target = target;
        Play.Run("wait 0.1");
        Assert.True(body.freezeRotation);
        Assert.InRange(looker.transform.eulerAngles.y, 30f, 80f);
        Play.Run("wait 1");
        Assert.InRange(looker.transform.eulerAngles.y, 89.5f, 90.5f);
    }

    /// <summary>
    /// An untagged crate at Destroyer and a bullet-tagged shot at BulletDestroyer are both gone
    /// after the egg falls, while the egg's hole remains. Setting boss life to 15 makes two debris
    /// clones, and the Destroy event on one of them leaves one. Three seconds later the hole is
    /// gone too.
    /// </summary>
    [Fact]
    public void CleanUpRemovesShotsDebrisHolesAndWhatLeavesThePlay()
    {
        Play.Level(3);
        var crate = Rules.Thing("crate", null, "Destroyer");
        var shot = Rules.Thing("shot", "bullet", "BulletDestroyer");
        Play.Run("tap Egg", "wait 1.5");
        Assert.False(crate);
        Assert.False(shot);
        Assert.True(Play.Find("hole(Clone)"));
        var boss = Play.Get<boss>("boss");
        boss.life = 15;
        boss.CheckLife();
        Play.Run("event debris(Clone) Destroy");
        Assert.Equal(1, Play.Count("debris(Clone)"));
        Play.Run("wait 3");
        Assert.False(Play.Find("hole(Clone)"));
    }

    /// <summary>
    /// Five spawner-tagged objects exist at the start and none 0.1 s after the player goes. A
    /// spawner made after that survives, so the removal happens only once.
    /// </summary>
    [Fact]
    public void GameOverRemovesTheSpawnersOnce()
    {
        Play.Level(3);
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("spawner").Length);
        Object.Destroy(Play.Find("Player"));
        Play.Run("wait 0.1");
        Assert.Empty(GameObject.FindGameObjectsWithTag("spawner"));
        var late = new GameObject("late") { tag = "spawner" };
        Play.Run("wait 0.1");
        Assert.True(late);
    }

    /// <summary>
    /// The egg's blast prints explosion1 or explosion2, as the pattern allows, and sets the camera
    /// animator's shake flag. The DestroyObjectEvent on one explosion clears shake and removes
    /// exactly that one explosion.
    /// </summary>
    [Fact]
    public void ExplosionSoundsAndShakesTheCameraUntilItsEvent()
    {
        Play.Level(3);
        Assert.Matches("sound: explosion[12]", Play.Output("tap Egg", "wait 1.5"));
        var camera = Play.Get<Animator>("Main Camera");
        Assert.True(camera.GetBool("shake"));
        var explosions = Play.Count("explosion(Clone)");
        Play.Run("event explosion(Clone) DestroyObjectEvent");
        Assert.False(camera.GetBool("shake"));
        Assert.Equal(explosions - 1, Play.Count("explosion(Clone)"));
    }
}
