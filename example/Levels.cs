/*
 * Registers three numbered level builders with the host; each prints its number and then makes its
 * objects, while the host holds back Awake until the build is done. Objects come from helpers that
 * chain: Obj places a new scene object, offset from a parent if one is given, Look adds a named
 * sprite, Box adds a 2D collider box, and Prefab or Host.Prefab takes a finished object and its
 * children out of the scene. The builders then fill the game scripts' public fields with these
 * objects, prefabs, sprites and sounds, so the frames that follow run those scripts against this
 * layout.
 */
using System;
using UnityEngine;

// The three levels, built from the game's scripts as the engine's scenes would hold them. Sprites
// and sounds are plain named placeholders.
public static class Levels
{
    /// <summary>
    /// Host.Load finds builders by these numbers, so this must run before any load: 1 is the menu,
    /// 2 the loading screen and 3 the game.
    /// </summary>
    public static void Register()
    {
        Level(1, Menu);
        Level(2, Loading);
        Level(3, Game);
    }

    static void Level(int index, Action build) => Host.Register(index, () =>
    {
        Console.WriteLine("level " + index);
        build();
    });

    static void Menu()
    {
        MainCamera(0);
        var sound = Look(Box(Obj("Sound", -3, 0), 2, 2), "sound_on");
        // Sound and Input each get two sprites, and each object starts with a sprite of the same
        // name as its spriteOn.
        var configuration = sound.AddComponent<Configuration>();
        configuration.spriteOn = Art<Sprite>("sound_on");
        configuration.spriteOff = Art<Sprite>("sound_off");
        var input = Look(Box(Obj("Input", 3, 0), 2, 2), "input_touch").AddComponent<InputConfig>();
        input.spriteOn = Art<Sprite>("input_touch");
        input.spriteOff = Art<Sprite>("input_joystick");
        var progress = Obj("Progress", 0, 3);
        progress.AddComponent<GUIText>();
        progress.AddComponent<teste>();
    }

    static void Loading()
    {
        MainCamera(0);
        var chicken = Look(Obj("Chicken", 0, -1), "chicken_resting");
        chicken.AddComponent<timeToAutoDestruction>().time = 3;
        var loading = Obj("Loading", 0, 3);
        loading.AddComponent<GUIText>().text = "Loading...";
        var screen = loading.AddComponent<loadScreen>();
        screen.chicken = chicken;
        screen.localChickenStartFly = Obj("ChickenStart", -6, -3).transform;
        screen.chickenFly = Host.Prefab(Look(Obj("chickenFly", 0, 0), "chicken_flying"));
        screen.ufo = Host.Prefab(Look(Obj("ufo", 0, 0), "ufo"));
        // Host.Prefab removes this boss together with its child markers; its speed is 1.5, where
        // the game's boss gets 0.
        screen.boss = Host.Prefab(Boss(0, 0, 1.5f).gameObject);
        screen.audioMu = Art<AudioClip>("music");
    }

    static void Game()
    {
        // MainCamera puts the game camera at (2.75, 0, -10), and every object parented to it takes
        // that z.
        var camera = MainCamera(2.75f);
        camera.AddComponent<FollowPlayer>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<Animator>();
        var cam = camera.transform;

        var explosionSounds = new[] { Art<AudioClip>("explosion1"), Art<AudioClip>("explosion2") };
        var blast = Prefab(Obj("explosion", 0, 0), "explosion");
        blast.AddComponent<AudioSource>();
        blast.AddComponent<explosion>().explosionAudio = explosionSounds;
        var debris = Prefab(Obj("debris", 0, 0), "debris");
        debris.AddComponent<Rigidbody2D>();
        debris.AddComponent<DestroyObject>();
        var hole = Prefab(Obj("hole", 0, 0), "hole");
        hole.AddComponent<TimedObjectDestructor>().timeOut = 3;

        // With gravityScale 0.05, the host's physics lowers the player's vertical speed by 9.81 ×
        // 0.05 / 60 ≈ 0.0082 units a second each frame at time scale 1.
        var chicken = Look(Box(Obj("Player", 0, 4, null, "Player"), 1, 1), "chicken");
        chicken.AddComponent<Rigidbody2D>().gravityScale = 0.05f;
        chicken.AddComponent<AudioSource>();
        chicken.AddComponent<player>();
        var controller = chicken.AddComponent<PlayerController>();
        controller.chickenExplosion = blast.transform;
        controller.audioPowerUp = Art<AudioClip>("power_up");
        controller.audioSpeedUp = Art<AudioClip>("speed_up");
        Obj("trail", -0.6f, 0, chicken.transform).AddComponent<ParticleSystem>();
        var cornStart = Obj("CornStart", 0.6f, 0, chicken.transform).transform;
        cornStart.rotation = Quaternion.Euler(0, 0, 180);
        var eggStart = Obj("EggStart", 0, -0.6f, chicken.transform).transform;

        // The HUD, the score board and the buttons ride with the camera; buttons sit left of the steering area.
        var manager = Obj("Manager", 0, 0).AddComponent<Manager>();
        manager.player = chicken;
        var steering = Obj("TouchMove", 0, 0, manager.transform).AddComponent<touchMovePlayer>();
        steering.target = chicken.transform;
        steering.speed = 3;
        manager.touchMove = steering.transform;
        manager.joystickMove = Obj("Joystick", 0, 0, manager.transform).transform;
        // Both fields of each pair get the same object, the one holding the TextMesh; "Score"
        // lands at (-3.25, 4.5, -10).
        manager.scoreObj = manager.scoreCurrent = Text("Score", -6, 4.5f, cam);
        manager.timeLifeObj = manager.timeLifeTxt = Text("Time", -1, 4.5f, cam);
        manager.distanceObj = manager.distanceTxt = Text("Distance", 4, 4.5f, cam);
        manager.localScore = manager.scoreObj.transform;
        var board = manager.scoreFinal = Obj("ScoreBoard", 0, 0, cam);
        manager.scoreFinaltxt = Text("FinalScore", -1, 2, board.transform);
        manager.newScore = Text("BestScore", 2, 2, board.transform);
        manager.timeResultObj = Text("FinalTime", -1, 1, board.transform);
        manager.timeBestObj = Text("BestTime", 2, 1, board.transform);
        manager.distanciaResultObj = Text("FinalDistance", -1, 0, board.transform);
        manager.distanciaBestObj = Text("BestDistance", 2, 0, board.transform);
        manager.newIcon = Look(Obj("NewRecord", 4, 2, board.transform), "new_record");
        manager.newIcon.SetActive(false);
        manager.playAgain = Look(Box(Obj("Play Again", 0, -2, board.transform), 3, 1), "play_again");
        // Deactivating the board hides all its children, since a child is active only while its
        // parents are. NewRecord is also switched off on its own, so it stays hidden when the
        // board is shown.
        board.SetActive(false);
        manager.incrementScore = Popup("score_up", "EfIncrement");
        manager.decrementScore = Popup("score_down", "EfDecrement");

        // Corn shots are 0.3 by 0.3 trigger boxes tagged "bullet", so overlaps with them send
        // OnTriggerEnter2D, not collision messages.
        var corn = Button("Corn", -3, cam).AddComponent<CornFire>();
        var cornShot = Prefab(Box(Obj("corn", 0, 0, null, "bullet"), 0.3f, 0.3f, true), "corn");
        cornShot.AddComponent<Bullet>().speed = 5;
        corn.cornPrefab = cornShot;
        corn.cornStart = cornStart;
        corn.onBullet = Art<Sprite>("chicken_shooting");
        corn.offBullet = Art<Sprite>("chicken");
        corn.clone = new GameObject[5];
        corn.soundOneShot = Art<AudioClip>("corn_shot");
        corn.soundMultipleShot = Art<AudioClip>("corn_burst");
        var egg = Button("Egg", -1, cam).AddComponent<eggFire>();
        var eggShot = Prefab(Box(Obj("egg", 0, 0), 0.4f, 0.4f, true), "egg");
        eggShot.AddComponent<Rigidbody2D>();
        eggShot.AddComponent<AudioSource>();
        var fall = eggShot.AddComponent<eggDown>();
        fall.explosion = blast;
        fall.explosionHole = hole;
        fall.speed = 0.02f;
        fall.fallingEgg = Art<AudioClip>("egg_falling");
        egg.eggPrefab = eggShot;
        egg.eggStartDown = eggStart;
        egg.Player = chicken.transform;
        egg.clone = new GameObject[5];
        var slowMotion = Button("TimeButton", 1, cam);
        slowMotion.AddComponent<Animator>();
        slowMotion.AddComponent<timeBullet>();

        Obj("GameOver", 0, 0).AddComponent<GameOver>().player = chicken;

        // Spawners ride at the right edge of the camera; what they make is left behind as it moves on.
        var enemies = Obj("EnemySpawner", 10, 0, cam, "spawner").AddComponent<SpawnerEnemy>();
        enemies.obj = new[] { Prefab(Box(Obj("enemy", 0, 0, null, "enemy"), 1, 1, true), "ufo") };
        enemies.spawnMin = 3;
        enemies.spawnMax = 5;
        enemies.isRandomBoolean = true;
        enemies.randomPosition = true;
        enemies.maxRotate = 180;
        enemies.minPositionY = -3;
        enemies.maxPositionY = 4;
        enemies.isTime = true;
        enemies.waitTime = 6;
        var farm = Obj("FarmSpawner", 10, -3.5f, cam, "spawner").AddComponent<SpawnerFazenda>();
        // Only the barn has a box; the fence has none, so the host's physics never reports it.
        farm.obj = new[] { Prefab(Box(Obj("barn", 0, 0, null, "object"), 1, 1), "barn"), Prefab(Obj("fence", 0, 0), "fence") };
        farm.spawnMin = 2;
        farm.spawnMax = 4;
        var background = Obj("BackgroundSpawner", 12, -2, cam, "spawner").AddComponent<SpawnerParallax>();
        var mountain = Prefab(Obj("mountain", 0, 0), "mountain");
        mountain.AddComponent<parallax>().speed = 0.5f;
        background.obj = new[] { mountain };
        background.spawnMin = 3;
        background.spawnMax = 6;
        var pickups = Obj("PickupSpawner", 10, 4.5f, cam, "spawner").AddComponent<Respawner>();
        pickups.objectsPrefab = new[] { Host.Prefab(Pickup("corn_pickup", 0, 0, "powerUp")).transform };
        var ground = Obj("GroundSpawner", 0, -4.5f, cam, "spawner").AddComponent<spawnGround>();
        var floor = Prefab(Box(Obj("floor", 0, 0, null, "floor"), 40, 1), "floor");
        floor.AddComponent<moveObjectGround>();
        ground.obj = floor;

        // Sky is parented to the camera and so keeps its place on screen; Hills and Cloud are
        // placed in the world.
        Look(Obj("Sky", 0, 0, cam), "sky").AddComponent<ScrollScript>().speed = 0.1f;
        Look(Obj("Hills", 0, -2), "hills").AddComponent<parallax>().speed = 0.5f;
        // Box3D adds a 3D Collider, which the host pairs only with other 3D colliders, so Cloud
        // and end_respaw can meet only each other, through OnTriggerEnter.
        var cloud = Look(Box3D(Obj("Cloud", -4, 2)), "cloud").AddComponent<cloud_animation>();
        cloud.speed = 1;
        Box3D(Obj("end_respaw", -8, 2)).AddComponent<respaw>();

        Pickup("PowerUp", 2, 3.5f, "powerUp");
        Pickup("SpeedUp", 4, 3.3f, "speedUp");
        Pickup("Slow", 8, 2, "slow");

        // The game's boss is built in place at (10, 3) with speed 0 and stays in the scene.
        var boss = Boss(10, 3, 0);
        var laser = Prefab(Box(Obj("laser", 0, 0, null, "bulletEnemy"), 0.8f, 0.2f), "laser");
        laser.AddComponent<Bullet>().speed = 4;
        boss.laser = laser;
        boss.explosionPrefab = blast.transform;
        boss.alienPrefab = Prefab(Obj("alien", 0, 0), "alien").transform;
        boss.destroco = debris.transform;
        boss.pts = 100;
        // These markers hold no script, only a tag and a trigger box; an object overlapping one
        // receives the marker's box in OnTriggerEnter2D.
        Box(Obj("BossBack", 10, 3, null, "bossBack"), 1, 1, true);
        Box(Obj("BossAtack", 30, 3, null, "bossAtack"), 1, 1, true);
        Box(Obj("ControlSpeed", 40, 3, null, "controlSpeed"), 1, 1, true);

        // The destroyer boxes ride 11 units to either side of the camera. Overlap tests ignore z,
        // so their z of -10 does not keep them from meeting world objects.
        Box(Obj("Destroyer", -11, 1, cam), 1, 9, true).AddComponent<Destroyer>();
        Box(Obj("BulletDestroyer", 11, 0, cam, "destroyerBullet"), 1, 12, true).AddComponent<destroyerBullet>();
        Box(Obj("FloorDestroyer", -30, -4.5f, cam, "destroyObject"), 1, 2);
    }

    static GameObject MainCamera(float x)
    {
        // Obj leaves z at 0, so the position is set again. The "MainCamera" tag is what
        // Camera.main looks for, and the commands' screen points depend on it.
        var camera = Obj("Main Camera", x, 0, null, "MainCamera");
        camera.transform.position = new Vector3(x, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    static boss Boss(float x, float y, float speed)
    {
        var go = Look(Box(Obj("boss", x, y), 2, 2, true), "boss0");
        go.AddComponent<Animator>();
        var boss = go.AddComponent<boss>();
        boss.speed = speed;
        boss.images = new[] { Art<Sprite>("boss0"), Art<Sprite>("boss1"), Art<Sprite>("boss2"), Art<Sprite>("boss3") };
        Obj("StartAtk", -1.5f, 0, go.transform);
        Obj("StartAtk2", -1.5f, 0.5f, go.transform);
        Obj("smoke", 0.5f, 0.5f, go.transform).SetActive(false);
        Obj("smoke2", -0.5f, 0.5f, go.transform).SetActive(false);
        return boss;
    }

    static GameObject Button(string name, float y, Transform cam)
    {
        // Buttons sit 7 units left of the camera, and each uses its lowercased name as the sprite,
        // such as "timebutton".
        var button = Look(Box(Obj(name, -7, y, cam), 1.5f, 1.5f), name.ToLowerInvariant());
        button.AddComponent<AudioSource>();
        return button;
    }

    /// <summary>
    /// Every pickup is a 1 by 1 trigger with its lowercased name as the sprite, so "PowerUp" shows
    /// "powerup".
    /// </summary>
    static GameObject Pickup(string name, float x, float y, string tag) => Look(Box(Obj(name, x, y, null, tag), 1, 1, true), name.ToLowerInvariant());

    static GameObject Popup(string name, string child)
    {
        var popup = Obj(name, 0, 0);
        Text(child, 0, 0, popup.transform);
        return Host.Prefab(popup);
    }

    static GameObject Text(string name, float x, float y, Transform parent)
    {
        var go = Obj(name, x, y, parent);
        // The text starts as null, so the show command lists none until a script sets it.
        go.AddComponent<TextMesh>();
        return go;
    }

    // x and y are taken from the parent's position where there is one.
    static GameObject Obj(string name, float x, float y, Transform parent = null, string tag = null)
    {
        // The object enters the scene as soon as it is made, with a null tag when none is given.
        // The parent's z carries over, so Obj("Sky", 0, 0, cam) in the game lands at (2.75, 0,
        // -10).
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.position = (parent ? parent.position : new Vector3()) + new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Leaving the scene during the build keeps Load's Awake pass from reaching the template; only
    /// copies made by Instantiate are woken.
    /// </summary>
    static GameObject Prefab(GameObject go, string sprite) => Host.Prefab(Look(go, sprite));

    static GameObject Look(GameObject go, string sprite)
    {
        go.AddComponent<SpriteRenderer>().sprite = Art<Sprite>(sprite);
        return go;
    }

    static GameObject Box(GameObject go, float width, float height, bool trigger = false)
    {
        var box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        // A solid box meeting another solid one sends OnCollisionEnter2D; if either box is a
        // trigger, OnTriggerEnter2D is sent instead.
        box.isTrigger = trigger;
        return go;
    }

    static GameObject Box3D(GameObject go)
    {
        go.AddComponent<Collider>().isTrigger = true;
        return go;
    }

    /// <summary>
    /// Each call makes a new object, so two Art calls with one name give objects that Object's
    /// reference equality holds unequal; only the name ties them.
    /// </summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };
}
