// Builders shared by the tower tests: the tower scene with its hero, taps in world space, and the
// pooled enemies and pickups as a scene's prefabs would hold them.
using System.Linq;
using DigitalRuby.Pooling;
using UnityEngine;

public static class Support
{
    /// <summary>
    /// Sets the shared start height before the scene is built, because the new scene reads it. It
    /// then advances one frame, so callers get a scene that has already run once. With start 500,
    /// the tower tests find the hero dropping in just under 520.
    /// </summary>
    public static Scenes.TowerScene Tower(float start = 0)
    {
        global_value.starting_position = start;
        var t = Scenes.Tower();
        Engine.Frame();
        return t;
    }

    /// <summary>The tower once the hero has landed and the HUD's jump button has given the first jump, which switches the tap pad on.</summary>
    public static Scenes.TowerScene Playing(float start = 0)
    {
        var t = Tower(start);
        // Waits at most 3 seconds for the HUD canvas to come on, which the tower tests treat as
        // the landing. If the canvas never comes on, the loop simply ends and the jump is still
        // requested.
        RunUntil(() => GameObject.Find("Canvas").GetComponent<Canvas>().enabled, 3);
        t.hero.JumpFromButton();
        return t;
    }

    /// <summary>
    /// Looks up the body on every call rather than caching it.
    /// </summary>
    public static Rigidbody2D Body(this herojump_script hero) => hero.GetComponent<Rigidbody2D>();

    /// <summary>Stops the hero at a point with no gravity: it stays there until something moves it.</summary>
    public static void Hold(this herojump_script hero, Vector3 at)
    {
        // Gravity goes to zero before the velocity is cleared and the hero is moved, so nothing
        // pulls the hero away from the point afterwards. Tests that need a fall set gravityScale
        // back themselves, for example to 1.7.
        hero.Body().gravityScale = 0;
        hero.Body().velocity = new Vector2(0, 0);
        hero.transform.position = at;
    }

    /// <summary>
    /// Compares the length of the difference, not each axis separately. With the default 0.001, (0,
    /// 17, 0) against (0, 17.0005, 0) passes, but an error of 0.001 on any single axis fails.
    /// </summary>
    public static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
        => Xunit.Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, got {actual}");

    public static void TapAt(Vector3 world)
    {
        // The world point is turned into screen pixels through the main camera as it stands at
        // this moment. A test that moves or resizes the camera must do so before tapping. The
        // frame that follows lets the scene handle the tap.
        Engine.Tap(Camera.main.WorldToScreenPoint(world));
        Engine.Frame();
    }

    public static void RunUntil(System.Func<bool> done, float seconds = 10)
    {
        // The frame budget is seconds divided by the frame time, and done is checked before each
        // frame, so the loop stops as soon as the condition holds. With a frame time of 0.02 s, 3
        // seconds allows at most 150 frames. Running out of budget is not a failure, so callers
        // assert the condition afterwards.
        for (int i = 0; i < seconds / Engine.FrameTime && !done(); i++) Engine.Frame();
    }

    /// <summary>
    /// Part adds a component on a new named child. Child makes a bare named child, inactive when
    /// asked.
    /// </summary>
    public static T Part<T>(GameObject parent, string name) where T : Component => Scenes.Add<T>(name, parent.transform);
    public static GameObject Child(GameObject parent, string name, bool active = true) => Scenes.Obj(name, parent.transform, active: active);

    /// <summary>Registers a prefab with the pool and hands out one copy placed at a point, as the spawner does.</summary>
    public static GameObject Spawn(string key, GameObject prefab, Vector3 at)
    {
        // The prefab is registered before the first copy is requested, and the position is set
        // only after the pool hands the copy out. The same object can later go back with
        // ReturnToCache and come out again under this key.
        SpawningPool.AddPrefab(key, prefab);
        var obj = SpawningPool.CreateFromCache(key);
        obj.transform.position = at;
        return obj;
    }

    /// <summary>
    /// Every enemy built here carries the "enemy" tag, a sprite renderer, and a square box collider
    /// whose side is size world units.
    /// </summary>
    public static GameObject Enemy(string name, float size = 1)
    {
        var e = Engine.Prefab(name);
        e.tag = "enemy";
        e.AddComponent<SpriteRenderer>();
        e.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return e;
    }

    public static GameObject Bat()
    {
        // Two wake frames and eleven fly frames; BoomBat uses four fly frames instead.
        var bat = Enemy("bat", 6);
        var ai = bat.AddComponent<bat_AI>();
        (ai.batWakeSprites, ai.batFlySprites) = (Scenes.Sprites("wake", 2), Scenes.Sprites("fly", 11));
        (ai.moveSpeed, ai.wakeAnimTime, ai.flyAnimTime) = (0.3f, 0.05f, 0.05f);
        ai.batFlight = bat.AddComponent<AudioSource>();
        return bat;
    }

    public static GameObject BossBat()
    {
        // Has the same parts as Bat, but is built under its own name with the boss script.
        var bat = Enemy("bat_of_Boss", 6);
        var ai = bat.AddComponent<batAI_Boss>();
        (ai.batWakeSprites, ai.batFlySprites) = (Scenes.Sprites("wake", 2), Scenes.Sprites("fly", 11));
        (ai.moveSpeed, ai.wakeAnimTime, ai.flyAnimTime) = (0.3f, 0.05f, 0.05f);
        ai.batFlight = bat.AddComponent<AudioSource>();
        return bat;
    }

    public static GameObject BoomBat()
    {
        // The named burst object is made before the bat, so it already exists in the scene when
        // the bat is built.
        BatBurst();
        var bat = Enemy("BOOMbat", 6);
        var ai = bat.AddComponent<BOOMbatAI>();
        (ai.batWakeSprites, ai.batFlySprites, ai.BOOMSprites) = (Scenes.Sprites("wake", 2), Scenes.Sprites("fly", 4), Scenes.Sprites("boom", 3));
        (ai.moveSpeed, ai.wakeAnimTime, ai.flyAnimTime) = (0.3f, 0.05f, 0.05f);
        ai.batFlight = bat.AddComponent<AudioSource>();
        ai.particle = Child(bat, "trail");
        ai.explosion = Child(bat, "explosion");
        return bat;
    }

    /// <summary>The scene's burst sound that exploding enemies look up by name.</summary>
    public static AudioSource BatBurst()
    {
        // Reuses the object and audio source if they already exist, so repeated calls return the
        // same source. A test reads that source to see whether the burst has played.
        var burst = GameObject.Find("batBurst") ?? Scenes.Obj("batBurst");
        return burst.GetComponent<AudioSource>() ?? burst.AddComponent<AudioSource>();
    }

    /// <summary>
    /// The name only sets the prefab's name, so the same stone turret build also serves under
    /// another key, such as "LaserTurret".
    /// </summary>
    public static GameObject StoneTurret(string name = "StoneTurret")
    {
        BatBurst();
        var t = Enemy(name, 20);
        var ai = t.AddComponent<shoot_AI>();
        ai.Burst = Scenes.Sprites("burst", 3);
        ai.stSprite = Engine.Sprite("turret");
        ai.spawnTransform = Child(t, "muzzle").transform;
        ai.shotAudio = t.AddComponent<AudioSource>();
        ai.explosion = Child(t, "explosion");
        ai.headRenderer = Part<SpriteRenderer>(t, "head");
        ai.bodyRenderer = Part<SpriteRenderer>(t, "body");
        // Three inactive bullet children, each with a gravity-free body that is handed to its
        // bulletScript.
        ai.bullets = Enumerable.Range(0, 3).Select(i =>
        {
            var b = Child(t, "bullet" + i, active: false);
            b.AddComponent<bulletScript>().rgBody = b.AddComponent<Rigidbody2D>();
            b.GetComponent<Rigidbody2D>().gravityScale = 0;
            return b;
        }).ToArray();
        return t;
    }

    public static GameObject Drone(string name = "drone")
    {
        var d = Engine.Prefab(name);
        d.tag = "enemy";
        d.AddComponent<SpriteRenderer>();
        var body = d.AddComponent<Rigidbody2D>();
        var collider = d.AddComponent<CircleCollider2D>();
        collider.radius = 0.6f;
        var detectors = Enumerable.Range(0, 3).Select(i => Part<SpriteRenderer>(d, "detector" + i)).ToArray();
        var full = Engine.Sprite("full");
        var empty = Engine.Sprite("empty");
        var audio = d.AddComponent<AudioSource>();
        var dust = Child(d, "dust", active: false);
        // The script depends on the name: exactly "drone" gets drone_AI, and any other name gets
        // drone_AI_finalFight. Either script receives the same detectors, sprites, sound, dust and
        // a ram speed of 600.
        if (name == "drone")
        {
            var ai = d.AddComponent<drone_AI>();
            (ai.levelDetectors, ai.detectorFull, ai.detectorEmpty, ai.droneFlyAudio, ai.dustPS, ai.collider, ai.speedRam) = (detectors, full, empty, audio, dust, collider, 600);
        }
        else
        {
            var ai = d.AddComponent<drone_AI_finalFight>();
            (ai.levelDetectors, ai.detectorFull, ai.detectorEmpty, ai.droneFlyAudio, ai.dustPS, ai.collider, ai.speedRam) = (detectors, full, empty, audio, dust, collider, 600);
        }
        return d;
    }

    public static GameObject Spider()
    {
        // Enemy's default size of 1 applies here. The spider also gets its own circle collider
        // alongside the box collider that Enemy adds.
        var s = Enemy("TeslaSpider");
        s.AddComponent<spider_Placer>();
        var ai = s.AddComponent<Spider_AI>();
        ai.image = Scenes.Sprites("spider", 15);
        ai.Razor = Child(s, "razor");
        ai.Razor.AddComponent<SpriteRenderer>();
        ai.burstR = Scenes.Sprites("razor", 3);
        ai.movingAudio = s.AddComponent<AudioSource>();
        ai.destroyAudio = s.AddComponent<AudioSource>();
        // Six light children serve as the detector sprites.
        ai.detectorsSprite = Enumerable.Range(0, 6).Select(i => Child(s, "light" + i)).ToArray();
        ai.colliderSpider = s.AddComponent<CircleCollider2D>();
        return s;
    }

    public static GameObject RicochetTurret()
    {
        var t = Enemy("ricochet turret", 12);
        t.AddComponent<ricochetPlacer>();
        var ai = t.AddComponent<ricochetTurrret_AI>();
        ai.spawnPoint = Enumerable.Range(0, 3).Select(i => Child(t, "spawn" + i).transform).ToArray();
        ai.audio = t.AddComponent<AudioSource>();
        ai.explosionSprites = Scenes.Sprites("shatter", 3);
        ai.shards = Child(t, "shards", active: false);
        // This is the renderer Enemy already added, not a new one.
        ai.myRenderer = t.GetComponent<SpriteRenderer>();
        ai.defaultSprite = Engine.Sprite("ricochet");
        // Each call registers a fresh ricochet bullet prefab under the pool key "br".
        SpawningPool.AddPrefab("br", RicochetBullet());
        return t;
    }

    public static GameObject RicochetBullet()
    {
        var b = Engine.Prefab("bulletRicochet");
        b.AddComponent<CircleCollider2D>().radius = 0.2f;
        var ai = b.AddComponent<bulletRicochet>();
        ai.rgBody = b.AddComponent<Rigidbody2D>();
        ai.startSpeed = 6;
        // Two separate audio sources, one for the ricochet and one general, on a bullet that
        // starts at speed 6.
        ai.ricochet = b.AddComponent<AudioSource>();
        ai.audio = b.AddComponent<AudioSource>();
        ai.spritR = b.AddComponent<SpriteRenderer>();
        ai.burstSprites = Scenes.Sprites("bulletBurst", 2);
        ai.stSprite = Engine.Sprite("bullet");
        return b;
    }

    public static GameObject Chest()
    {
        var c = Engine.Prefab("chest");
        c.AddComponent<SpriteRenderer>();
        c.AddComponent<BoxCollider2D>();
        var ai = c.AddComponent<treasure_AI>();
        // Three opening frames; the pickup test expects the last of them to be shown once the
        // chest is opened.
        ai.treasure_open_sprites = Scenes.Sprites("chest", 3);
        ai.child_gold_effect = Child(c, "gold", active: false);
        ai.audio = c.AddComponent<AudioSource>();
        return c;
    }

    public static GameObject Bird()
    {
        var b = Engine.Prefab("bird");
        b.AddComponent<CircleCollider2D>();
        var ai = b.AddComponent<birdAI>();
        ai.myRenderer = b.AddComponent<SpriteRenderer>();
        ai.Sprites = Scenes.Sprites("bird", 4);
        ai.childGoldCollect = Child(b, "gold", active: false);
        ai.audio = b.AddComponent<AudioSource>();
        return b;
    }

    public static GameObject Satellite()
    {
        var s = Engine.Prefab("satellite");
        s.AddComponent<CircleCollider2D>();
        var ai = s.AddComponent<satellite_script>();
        (ai.radiusA, ai.radiusB, ai.speedSatellite) = (4, 2, 1);
        ai.childGoldCollect = Child(s, "gold", active: false);
        ai.audio = s.AddComponent<AudioSource>();
        return s;
    }
}
