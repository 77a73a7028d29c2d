/*
 * Tests of the hazards a run meets: freezes, weakness, bats, turrets, drones, the spider, push and
 * pull zones, worms, the chameleon, the stone detector, fragments, blades and one-way pads. Most
 * tests build a prefab in code from components and children, spawn it through the pool with Spawn,
 * then advance the simulated engine and check the hero's state and velocity. HeldTower keeps the
 * hero pinned at HeroAt, so hazards meet it at a known spot, and a test moves the hero by setting
 * its transform. Many expected velocities are written as a force times 0.02.
 */
using System.Linq;
using DigitalRuby.Pooling;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Support;

public class HazardTests : EngineTest
{
    /// <summary>
    /// The spot where HeldTower pins the hero; several spawn positions are given relative to it.
    /// </summary>
    static readonly Vector3 HeroAt = new Vector3(0, 30, 0);

    /// <summary>
    /// A playing tower with the hero held at HeroAt and one frame run before the test goes on.
    /// </summary>
    static Scenes.TowerScene HeldTower()
    {
        var t = Playing();
        t.hero.Hold(HeroAt);
        Engine.Frame();
        return t;
    }

    /// <summary>
    /// An object with the given name and tag and a square box collider of side size at the given
    /// position.
    /// </summary>
    static GameObject Trigger(string name, Vector3 at, float size, string tag = "Untagged")
    {
        var go = Scenes.Obj(name, null, tag);
        go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        go.transform.position = at;
        return go;
    }

    [Fact]
    public void J24_a_ghost_freezes_the_hero_weakening_jumps_blinking_the_overlay_less_the_strength_bonus()
    {
        // Strength 1 adds 18.18 to the jump power, so power below is 514 + 18.18 = 532.18.
        global_value.strength = 1;
        var t = HeldTower();
        // Blocking spawns leaves the ghost as the only hazard in play.
        t.monsters.is_spawn_blocked = true;
        var h = t.hero;
        Spawn("ghost", Scenes.GhostPrefab(), HeroAt);
        Engine.Frame();
        Assert.True(h.isFrozen);
        Assert.True(h.coldEffectIMG.enabled);
        Assert.True(h.freezeEffectChild.activeSelf);
        Assert.Equal(70f, h.ps.emission.rate.constant);
        h.Jump();
        float power = 514 + 18.18f * 1;
        // A frozen jump keeps 72 to 88 percent of full power: with power × 0.02 = 10.64, that is
        // 7.66 to 9.37.
        Assert.InRange(h.Body().velocity.y, 0.72f * power * 0.02f, 0.88f * power * 0.02f);

        // 6.79 s in all: the overlay blinks in 0.4 s steps over the last 3.4 s.
        Engine.Run(3.5f);
        Assert.False(h.coldEffectIMG.enabled);
        Engine.Run(0.4f);
        Assert.True(h.coldEffectIMG.enabled);
        Engine.Run(2.1f);
        Assert.False(h.coldEffectIMG.enabled);
        Assert.Equal(0f, h.ps.emission.rate.constant);
        // The particles stop while the freeze still holds; the freeze ends within the next 0.8 s.
        Assert.True(h.isFrozen);
        Engine.Run(0.8f);
        Assert.False(h.isFrozen);
        Assert.False(h.freezeEffectChild.activeSelf);
        h.Jump();
        // Once thawed, the jump is back above 90 percent, above 9.57.
        Assert.True(h.Body().velocity.y > 0.9f * power * 0.02f - 0.01f);
    }

    [Fact]
    public void Laser_beams_shots_and_freeze_holes_each_freeze_and_the_freezes_add_up()
    {
        var t = HeldTower();
        var h = t.hero;

        // The laser is assembled with its beam collider and line renderer off; the laser turns
        // them on itself.
        var beamRoot = Engine.Prefab("laser");
        var beam = Child(beamRoot, "beam");
        beam.AddComponent<LineRenderer>().enabled = false;
        var beamBox = beam.AddComponent<BoxCollider2D>();
        (beamBox.size, beamBox.enabled) = (new Vector2(12, 0.5f), false);
        beam.AddComponent<laserAI>().audio = beam.AddComponent<AudioSource>();
        Child(beam, "particles");
        var laser = Spawn("laser", beamRoot, new Vector3(3, 40, 0));
        Engine.Run(0.6f);
        // Within 0.6 s the laser is moved from x = 3 to the center, and its line is drawn in
        // sorting order 16.
        Assert.Equal(0f, laser.transform.position.x);
        Assert.Equal(16, laser.transform.GetChild(0).GetComponent<LineRenderer>().sortingOrder);
        h.transform.position = new Vector3(0, 40, 0);
        Engine.Frame();
        Assert.True(h.isFrozen);
        // Moving the hero out of the beam keeps the laser from freezing it again.
        h.transform.position = new Vector3(0, 60, 0);

        // The shot is set up inactive, so activating it makes it aim at the hero from wherever it
        // stands.
        var shot = Scenes.Obj("laserShot", null, active: false);
        shot.AddComponent<CircleCollider2D>().radius = 0.2f;
        var bullet = shot.AddComponent<LaserBuletScript>();
        bullet.rgBody = shot.AddComponent<Rigidbody2D>();
        bullet.rgBody.gravityScale = 0;
        bullet.headTr = Scenes.Obj("head").transform;
        shot.transform.position = new Vector3(0, 65, 0);
        shot.SetActive(true);
        // From 5 units above the hero, it flies straight down at 400 × 0.02 = 8.
        Assert.Equal(-400 * 0.02f, bullet.rgBody.velocity.y, 2);
        RunUntil(() => !shot.activeSelf, 2);
        Assert.False(shot.activeSelf);
        // Fired again beside the hero, it flies straight at it, whatever its last flight left.
        shot.transform.position = h.transform.position + new Vector3(-5, 0, 0);
        shot.SetActive(true);
        Assert.Equal(new Vector2(400 * 0.02f, 0), bullet.rgBody.velocity);
        shot.SetActive(false);

        var hole = Scenes.Obj("freezeHole", null, active: false);
        hole.AddComponent<CircleCollider2D>();
        // Entering the hole, leaving it and entering again gives the two hole freezes.
        hole.AddComponent<freezeEffectHoles>();
        hole.transform.position = h.transform.position;
        hole.SetActive(true);
        Engine.Frame();
        h.transform.position = new Vector3(0, 100, 0);
        Engine.Frame();
        h.transform.position = hole.transform.position;
        Engine.Frame();

        // Three freezes of 7 s, the last two within a second of the first.
        Engine.Run(18.5f);
        // Still frozen at 18.5 s and thawed by 21 s, which fits three 7 s freezes in a row and not
        // freezes that overlap.
        Assert.True(h.isFrozen);
        Engine.Run(2.5f);
        Assert.False(h.isFrozen);
    }

    [Fact]
    public void J25_a_cloud_doubles_the_side_spread_and_locks_the_laser_for_its_time_less_the_agility_bonus()
    {
        // Agility 1 is set before the scene is built.
        global_value.agility = 1;
        var t = HeldTower();
        var h = t.hero;
        float side = h.startingJumpSidePower;
        // A 4 × 4 trigger at height 60; moving the hero into it applies the cloud.
        var cloud = Trigger("cloud", new Vector3(0, 60, 0), 4);
        cloud.AddComponent<cloud_AI>();
        h.transform.position = cloud.transform.position;
        Engine.Frame();
        // The cloud doubles the side spread and locks both laser buttons, showing their sprite in
        // the weakness overlay.
        Assert.Equal(2 * side, h.startingJumpSidePower);
        Assert.False(h.laserKill.interactable);
        Assert.False(h.laserKillAreaButton.interactable);
        Assert.True(h.weaknessEffectIMG.enabled);
        Assert.Same(h.laserKillImg, h.weaknesEffectImg.sprite);
        Engine.Run(2f);
        // The overlay drains as the lock runs: after 2 s it is between 30 and 60 percent full.
        Assert.InRange(h.weaknesEffectImg.fillAmount, 0.3f, 0.6f);
        Engine.Run(4.6f);
        Assert.False(h.laserKill.interactable);
        Engine.Run(0.3f);
        // The lock ends between 6.6 and 6.9 s, and the spread and sprite go back to what they
        // were.
        Assert.True(h.laserKill.interactable);
        Assert.Equal(side, h.startingJumpSidePower);
        Assert.Same(h.oldLaserKillImg, h.weaknesEffectImg.sprite);
    }

    [Fact]
    public void J25_a_dead_drones_dust_weakens_the_hero_once()
    {
        var t = HeldTower();
        // The drone starts 1.6 units to the hero's side, so its dust reaches the hero when it
        // dies.
        var drone = Spawn("drone", Drone(), new Vector3(1.6f, 30, 0));
        Engine.Run(0.1f);
        drone.GetComponent<drone_AI>().dieDrone();
        Engine.Frame();
        Assert.False(t.hero.laserKill.interactable);
    }

    [Fact]
    public void J26_a_bat_wakes_chases_clings_and_drags_the_hero_until_the_next_jump_drops_it()
    {
        var t = HeldTower();
        var h = t.hero;
        // The bat starts 2 units to the side and 2 above, so it has to chase.
        var bat = Spawn("bat", Bat(), HeroAt + new Vector3(2, 2, 0));
        Engine.Frame();
        Assert.True(bat.GetComponent<bat_AI>().batFlight.isPlaying);
        RunUntil(() => h.isWithBat, 3);
        Assert.Contains(bat, h.batsCurrent);
        Assert.True(h.batEffectChild.activeSelf);
        // While the bat clings, it pulls the hero down at 550 × 0.02 = 11.
        Assert.Equal(-550 * 0.02f, h.Body().velocity.y, 2);
        h.Body().velocity = new Vector2(0, 0);
        Engine.Run(0.2f);
        // With the hero stopped, the bat sits 0.3 units below it.
        Near(h.transform.position - new Vector3(0, 0.3f, 0), bat.transform.position);

        // A pad one unit under the hero gives the jump something to jump from.
        t.pad.transform.position = h.transform.position - new Vector3(0, 1, 0);
        h.Jump();
        Assert.False(h.isWithBat);
        Assert.Empty(h.batsCurrent);
        Assert.False(h.batEffectChild.activeSelf);
        // A dropped bat is retagged "triangle" while it falls, and gets the "enemy" tag back when
        // it returns to the pool.
        Assert.Equal("triangle", bat.tag);
        Engine.Run(1f);
        Assert.True(bat.transform.position.y < h.transform.position.y - 1);
        Engine.Run(1.1f);
        Assert.False(bat.activeSelf);
        Assert.Equal("enemy", bat.tag);
    }

    [Fact]
    public void J26_a_BOOMbat_chases_and_explodes_knocking_the_hero_then_goes_back_to_the_pool()
    {
        var t = HeldTower();
        // The exploding bat starts 2.5 units above the hero and chases until its explosion object
        // turns on.
        var bat = Spawn("BOOMbat", BoomBat(), HeroAt + new Vector3(0, 2.5f, 0));
        RunUntil(() => bat.GetComponent<BOOMbatAI>().explosion.activeSelf, 3);
        Assert.True(BatBurst().isPlaying);
        // The blast throws the hero down faster than 10.
        Assert.True(t.hero.Body().velocity.y < -10);
        Engine.Run(0.4f);
        Assert.False(bat.activeSelf);
    }

    [Fact]
    public void J27_a_turret_fires_three_shots_while_the_hero_is_close_and_goes_back_to_the_pool_past_12()
    {
        var t = HeldTower();
        var prefab = StoneTurret();
        // The placer gets the turret's head and body, to be offset by 0.5 and 0.3.
        var placer = prefab.AddComponent<turretPlacer>();
        (placer.head, placer.body, placer.headX, placer.bodyX) = (prefab.GetComponent<shoot_AI>().headRenderer.transform, prefab.GetComponent<shoot_AI>().bodyRenderer.transform, 0.5f, 0.3f);
        prefab.AddComponent<turret>();
        var turret = Spawn("StoneTurret", prefab, new Vector3(0, 25, 0));
        var ai = turret.GetComponent<shoot_AI>();
        Engine.Run(0.5f);
        // The turret is moved to a wall, 4.6 units from the center on either side, and turned.
        Assert.Equal(4.6f, System.Math.Abs(turret.transform.position.x));
        Assert.NotEqual(0f, turret.transform.eulerAngles.z);
        Assert.True(ai.bullets[0].activeSelf);
        // The hero is above the turret, so the first shot flies up.
        Assert.True(ai.bullets[0].GetComponent<Rigidbody2D>().velocity.y > 0);
        Engine.Run(2.1f);
        Assert.All(ai.bullets, b => Assert.True(b.activeSelf));

        // At 38 the hero is 13 units above the turret at 25, beyond the 12 the test name gives;
        // the turret and its shots then go back to the pool.
        t.hero.transform.position = new Vector3(0, 38, 0);
        Engine.Run(5f);
        Assert.False(turret.activeSelf);
        Assert.All(ai.bullets, b => Assert.False(b.activeSelf));
    }

    [Fact]
    public void J27_a_ricochet_turret_fires_volleys_whose_bullets_bounce_off_the_walls_and_knock_the_hero()
    {
        var t = HeldTower();
        // At 44, 14 units above the turret, the hero is out of range while the turret is placed.
        t.hero.transform.position = new Vector3(0, 44, 0);
        var turret = Spawn("ricochet turret", RicochetTurret(), new Vector3(0, 30, 0));
        Engine.Run(0.6f);
        Assert.Equal(5f, System.Math.Abs(turret.transform.position.x));
        // One frame at the turret's height fires a volley of three; the hero then goes back to 44.
        t.hero.transform.position = new Vector3(0, 30, 0);
        Engine.Frame();
        t.hero.transform.position = new Vector3(0, 44, 0);
        var bullets = Object.FindObjectsOfType<bulletRicochet>();
        Assert.Equal(3, bullets.Length);
        Engine.Run(0.6f);
        // After bouncing, every bullet rises at 6 and stays within 5.4 units of the center.
        Assert.All(bullets, b => Assert.True(b.rgBody.velocity.y == 6 && System.Math.Abs(b.transform.position.x) <= 5.4f));
        Engine.Run(1f);
        // A second volley has brought the count to six.
        Assert.Equal(6, Object.FindObjectsOfType<bulletRicochet>().Length);

        var bullet = Object.FindObjectsOfType<bulletRicochet>().First(b => b.rgBody.velocity.y > 0);
        t.hero.transform.position = bullet.transform.position;
        // On a hit, the falling hero is thrown sideways at 4 to 5.2 and upward at exactly 2.
        t.hero.Body().velocity = new Vector2(0, -5);
        Engine.Frame();
        Assert.InRange(System.Math.Abs(t.hero.Body().velocity.x), 200 * 0.02f, 260 * 0.02f);
        Assert.Equal(100 * 0.02f, t.hero.Body().velocity.y, 3);
        Engine.Run(0.3f);
        Assert.False(bullet.gameObject.activeSelf);
    }

    [Fact]
    public void J28_a_drone_wakes_fills_its_detector_rams_and_dies_after_three_hits()
    {
        var t = HeldTower();
        var prefab = Drone();
        // The activator is a 12 × 12 area, off on the prefab, that wakes the drone.
        var activator = Child(prefab, "activator");
        var area = activator.AddComponent<BoxCollider2D>();
        area.size = new Vector2(12, 12);
        area.enabled = false;
        var act = activator.AddComponent<activateDrone>();
        (act.drone, act.myCollider) = (prefab.GetComponent<drone_AI>(), area);
        // The drone starts 2 units to the side and 5 above the hero.
        var drone = Spawn("drone", prefab, new Vector3(2, 35, 0));
        var ai = drone.GetComponent<drone_AI>();
        Engine.Run(0.2f);
        Assert.Same(ai.detectorFull, ai.levelDetectors[0].sprite);
        // It starts with the first detector full and the third empty, and all are full within 2.3
        // s.
        Assert.Same(ai.detectorEmpty, ai.levelDetectors[2].sprite);
        Assert.True(ai.droneFlyAudio.isPlaying);
        Engine.Run(2.1f);
        Assert.Same(ai.detectorFull, ai.levelDetectors[2].sprite);
        RunUntil(() => t.hero.Body().velocity.magnitude > 1, 2);
        // A ram sends the hero off at 650 × 0.02 = 13.
        Assert.Equal(650 * 0.02f, t.hero.Body().velocity.magnitude, 1);

        // The hero is held again each frame so the drone keeps ramming it, until the third hit
        // turns its dust on.
        RunUntil(() => { t.hero.Hold(HeroAt); return ai.dustPS.activeSelf; }, 15);
        Assert.True(ai.dustPS.activeSelf);
        // Once dying, the drone's collider has radius 2, and the drone goes back to the pool
        // within 4.1 s.
        Assert.Equal(2f, ai.collider.radius);
        Engine.Run(4.1f);
        Assert.False(drone.activeSelf);
    }

    [Fact]
    public void J29_the_spider_destroys_a_pad_that_stays_put_spares_a_redrawn_one_and_leaves_after_12_seconds()
    {
        // A spider that comes before the first jump has no pad to chase and waits where it was put.
        var t = Tower();
        var early = Spawn("TeslaSpider", Spider(), new Vector3(0, 60, 0));
        Engine.Run(1f);
        // The spider is moved to height 35 even though it was spawned at 60.
        Near(new Vector3(0, 35, 0), early.transform.position);
        Assert.Empty(Engine.Errors);
        SpawningPool.ReturnToCache(early);
        RunUntil(() => GameObject.Find("Canvas").GetComponent<Canvas>().enabled, 3);
        // The button jump starts the run, after which the hero is held again for the rest of the
        // test.
        t.hero.JumpFromButton();
        t.hero.Hold(HeroAt);
        Engine.Frame();

        // This tap draws the pad that the second spider will chase.
        TapAt(new Vector3(0, 27, 0));
        var spider = Spawn("TeslaSpider", Spider(), new Vector3(0, 60, 0));
        var padCollider = t.pad.GetComponent<Collider2D>();
        Engine.Run(0.1f);
        Near(new Vector3(0, 35, 0), spider.transform.position);
        RunUntil(() => (spider.transform.position - t.pad.transform.position).magnitude < 0.5f, 3);
        Engine.Run(0.3f);
        // A redraw while the spider is on the pad must save it: the collider is still on 0.4 s
        // later.
        TapAt(new Vector3(2, 26, 0));
        Engine.Run(0.4f);
        Assert.True(padCollider.enabled);

        // A pad that then stays put is destroyed: collider off, sprite gone and the destroy sound
        // playing.
        RunUntil(() => !padCollider.enabled, 3);
        Engine.Frame();
        Assert.False(padCollider.enabled);
        Assert.Null(t.pad.GetComponent<SpriteRenderer>().sprite);
        Assert.True(spider.GetComponent<Spider_AI>().destroyAudio.isPlaying);
        // With 14 s more the spider has left, past the 12 s in the test name.
        Engine.Run(14f);
        Assert.False(spider.activeSelf);
    }

    [Fact]
    public void J30_pipes_holes_and_the_UFO_beam_push_and_pull_only_while_the_hero_is_inside()
    {
        var t = HeldTower();
        var h = t.hero;
        // Moves the hero, then measures two physics steps there.
        Vector2 Push(Vector3 at)
        {
            h.transform.position = at;
            Engine.Frame();
            h.Body().velocity = new Vector2(0, 0);
            Engine.Frame();
            Engine.Frame();
            return h.Body().velocity;
        }

        var pipe = Engine.Prefab("pipe");
        pipe.AddComponent<pipePlacer>();
        var blow = Child(pipe, "blow");
        blow.transform.localPosition = new Vector3(-4, 0, 0);
        blow.AddComponent<BoxCollider2D>().size = new Vector2(8, 2);
        blow.AddComponent<pipeBlow>().blowForce = 50;
        // Spawned at the center, the pipe is moved to a wall 8.1 units out, and its blow area
        // reaches 8 units inward.
        var p = Spawn("pipe", pipe, new Vector3(0, 50, 0));
        Engine.Run(0.6f);
        Assert.Equal(8.1f, System.Math.Abs(p.transform.position.x));
        float inward = -System.Math.Sign(p.transform.position.x);
        // Two steps inside give twice the force: 2 × 50 × 0.02 = 2, pointing away from the wall.
        Assert.Equal(inward * 2 * 50 * 0.02f, Push(p.transform.GetChild(0).position).x, 3);
        // Outside the blow area the push is zero.
        Assert.Equal(0f, Push(new Vector3(0, 70, 0)).x);

        var hole = Engine.Prefab("hole");
        hole.AddComponent<SuckingPlacer>();
        var zone = Child(hole, "zone");
        zone.AddComponent<CircleCollider2D>().radius = 3;
        zone.AddComponent<SuckingHoles_AI>();
        var holeObj = Spawn("hole", hole, new Vector3(0, 80, 0));
        Engine.Frame();
        // Two units above the hole's center is inside its radius of 3, and the hero is pulled
        // down.
        var pull = Push(holeObj.transform.position + new Vector3(0, 2, 0));
        Assert.True(pull.y < -0.04f);
        Assert.Equal(0f, Push(new Vector3(0, 70, 0)).y);

        var ufo = Engine.Prefab("ufo");
        var beam = Child(ufo, "beam");
        beam.transform.localPosition = new Vector3(0, -10, 0);
        beam.AddComponent<SpriteRenderer>();
        beam.AddComponent<BoxCollider2D>().size = new Vector2(30, 30);
        var ufoAI = beam.AddComponent<ufo_AI>();
        (ufoAI.UFO, ufoAI.goodLight, ufoAI.badLight, ufoAI.lighTransform) = (ufo, Engine.Sprite("good"), Engine.Sprite("bad"), Child(beam, "light").transform);
        // The hero starts outside the beam so the UFO can settle first.
        h.transform.position = new Vector3(20, 105, 0);
        var ufoObj = Spawn("ufo", ufo, new Vector3(0, 90, 0));
        Engine.Run(0.1f);
        // The UFO moves from 90 up to 100, which puts its beam 10 units lower, around 90.
        Assert.Equal(100f, ufoObj.transform.position.y);
        h.transform.position = new Vector3(0, 90, 0);
        Engine.Run(1.6f);
        float bad = Push(new Vector3(0, 90, 0)).y;
        Engine.Run(1f);
        float good = Push(new Vector3(0, 90, 0)).y;
        // The beam changes over time: at 1.6 s it pushes down, one second later it lifts up.
        Assert.True(bad < 0 && good > 0);
        // At 140 the hero is outside the beam and feels nothing.
        Assert.Equal(0f, Push(new Vector3(0, 140, 0)).y);

        // The hole, spawned seconds ago, stays until the hero is past; then each goes back to the pool.
        Assert.True(holeObj.activeSelf);
        h.transform.position = new Vector3(0, 200, 0);
        Engine.Run(2.6f);
        // After the hero has passed, the pipe, the hole and the UFO all go back to the pool.
        Assert.All(new[] { p, holeObj, ufoObj }, o => Assert.False(o.activeSelf));
    }

    [Fact]
    public void J30_worms_knock_and_the_chameleons_tongue_pulls_the_hero()
    {
        var t = HeldTower();
        var h = t.hero;
        // The hole is built inactive, so the worm's delay is set before it starts.
        var parent = Scenes.Obj("wormHole", active: false);
        parent.AddComponent<worm_parent_destroy>();
        parent.transform.position = new Vector3(0, 40, 0);
        var worm = Child(parent, "worm");
        worm.AddComponent<SpriteRenderer>();
        worm.AddComponent<BoxCollider2D>();
        worm.AddComponent<worm_AI>().delay = 0.5f;
        parent.SetActive(true);
        Engine.Run(0.4f);
        // The worm stays hidden for its 0.5 s delay, then appears more than 10 units to the right
        // and crosses leftward.
        Assert.False(worm.GetComponent<SpriteRenderer>().enabled);
        Engine.Run(0.2f);
        Assert.True(worm.GetComponent<SpriteRenderer>().enabled);
        Assert.True(worm.transform.position.x > 10);
        RunUntil(() => worm.transform.position.x < 0, 5);
        h.transform.position = worm.transform.position;
        h.Body().velocity = new Vector2(0, -10);
        Engine.Frame();
        // A hit adds 100 × 0.02 = 2 downward on top of the -10 fall, with little sideways change.
        Assert.Equal(-10 - 100 * 0.02f, h.Body().velocity.y, 2);
        Assert.InRange(h.Body().velocity.x, -2f, 2f);

        var head = Scenes.Obj("wormHead");
        head.AddComponent<BoxCollider2D>();
        head.AddComponent<worm_collide>();
        head.transform.position = new Vector3(0, 60, 0);
        h.transform.position = head.transform.position;
        h.Body().velocity = new Vector2(5, -10);
        Engine.Frame();
        // The head gives the velocity (1, 0.8); its y is written as -2 + 140 × 0.02.
        Assert.Equal(new Vector2(1, -2 + 140 * 0.02f), h.Body().velocity);
        // With the hero moved above it, the worm hole is gone within 1.1 s.
        h.transform.position = new Vector3(0, 66, 0);
        Engine.Run(1.1f);
        Assert.False(parent.activeSelf);

        var chameleon = Scenes.Obj("chameleon", active: false);
        chameleon.AddComponent<CircleCollider2D>().radius = 5;
        var ai = chameleon.AddComponent<chameleon_AI>();
        (ai.head_tr, ai.tongue_tr, ai.aim) = (Child(chameleon, "head").transform, Child(chameleon, "tongue").transform, Child(chameleon, "aim").transform);
        // The chameleon's range of 5 covers the hero 4 units to its left.
        chameleon.transform.position = new Vector3(4, 70, 0);
        chameleon.SetActive(true);
        h.transform.position = new Vector3(0, 70, 0);
        h.Body().velocity = new Vector2(0, 0);
        RunUntil(() => h.Body().velocity.x > 5, 1);
        // The tongue pulls at 500 × 0.02 = 10 and adds 30 × 0.02 = 0.6 on the next frame.
        Assert.Equal(500 * 0.02f, h.Body().velocity.x, 1);
        Engine.Frame();
        Assert.Equal(500 * 0.02f + 30 * 0.02f, h.Body().velocity.x, 1);
        Assert.True(ai.tongue_tr.localScale.x > 3.5f);
        Engine.Run(2f);
        // Within 2 s the tongue is drawn back to zero length.
        Assert.True(ai.tongue_tr.localScale.x <= 0);
    }

    [Fact]
    public void J30_the_detector_drops_a_stone_that_smashes_the_pad()
    {
        var t = HeldTower();
        var root = Engine.Prefab("detectorRoot");
        var det = Child(root, "detector");
        det.AddComponent<BoxCollider2D>().size = new Vector2(12, 2);
        var d = det.AddComponent<detector>();
        (d.leftParticle, d.rightParticle) = (Part<ParticleSystem>(root, "leftLight"), Part<ParticleSystem>(root, "rightLight"));
        (d.leftSprite, d.rightSprite) = (d.leftParticle.gameObject.AddComponent<SpriteRenderer>(), d.rightParticle.gameObject.AddComponent<SpriteRenderer>());
        // The stone is built inactive and only the detector turns it on.
        var stone = d.stone = Child(root, "stone", active: false);
        stone.AddComponent<Rigidbody2D>();
        stone.AddComponent<BoxCollider2D>();
        var rock = stone.AddComponent<rock_script>();
        (rock.audio, rock.rockDropOff) = (stone.AddComponent<AudioSource>(), stone.AddComponent<AudioSource>());
        (d.redSprite, d.greenSprite, d.audio) = (Engine.Sprite("red"), Engine.Sprite("green"), det.AddComponent<AudioSource>());
        var obj = Spawn("detector", root, new Vector3(0, 40, 0));
        Engine.Frame();
        // This tap draws the pad that the stone will hit.
        TapAt(new Vector3(1, 38, 0));
        Engine.Run(0.3f);
        t.hero.transform.position = new Vector3(0, 40, 0);
        Engine.Frame();
        // Entering the detector turns the left light red.
        Assert.Same(d.redSprite, obj.transform.GetChild(0).GetComponent<detector>().leftSprite.sprite);
        // Child 3 of the spawned root is the stone, the fourth child created on the prefab.
        var fallingStone = obj.transform.GetChild(3).gameObject;
        Assert.True(fallingStone.activeSelf);
        // The stone falls and disables the pad's collider within 4 s, playing its sound.
        RunUntil(() => !t.pad.GetComponent<Collider2D>().enabled, 4);
        Assert.False(t.pad.GetComponent<Collider2D>().enabled);
        Assert.True(fallingStone.GetComponent<rock_script>().audio.isPlaying);
    }

    [Fact]
    public void J30_fragments_scatter_blades_spin_and_one_way_pads_let_the_hero_up()
    {
        var t = HeldTower();
        var frag = Engine.Prefab("fragments");
        var ai = frag.AddComponent<towerFragments_AI>();
        // Eight pieces, each with its own body, start inactive.
        ai.fragments = Enumerable.Range(0, 8).Select(i => Child(frag, "piece" + i, active: false)).ToArray();
        ai.myRgBody2D = ai.fragments.Select(f => f.AddComponent<Rigidbody2D>()).ToArray();
        var fragments = Spawn("fragments", frag, new Vector3(0, 50, 0));
        Engine.Frame();
        var shown = Enumerable.Range(0, 8).Select(i => fragments.transform.GetChild(i)).Where(c => c.gameObject.activeSelf).ToList();
        Assert.NotEmpty(shown);
        // The pieces that appear start within 4 units of the center.
        Assert.All(shown, c => Assert.InRange(c.position.x, -4f, 4f));
        Engine.Run(6.1f);
        // Within 6.1 s every piece and the fragments object have gone.
        Assert.False(fragments.activeSelf);
        Assert.All(Enumerable.Range(0, 8), i => Assert.False(fragments.transform.GetChild(i).gameObject.activeSelf));

        var blade = Scenes.Obj("blade", active: false);
        var spin = blade.AddComponent<BladeSpin>();
        spin.myRenderer = blade.AddComponent<SpriteRenderer>();
        spin.sprites = Scenes.Sprites("blade", 4);
        blade.SetActive(true);
        Assert.Same(spin.sprites[0], spin.myRenderer.sprite);
        Engine.Run(0.04f);
        // The blade steps two frames in 0.04 s, and flips after another 0.04 s.
        Assert.Same(spin.sprites[2], spin.myRenderer.sprite);
        Engine.Run(0.04f);
        Assert.True(spin.myRenderer.flipX);

        // A one-way pad: a solid platform with a trigger under it.
        var platform = Scenes.Obj("oneWayPad", null, "platform");
        var solid = platform.AddComponent<BoxCollider2D>();
        (solid.size, solid.isTrigger) = (new Vector2(3, 0.5f), false);
        var below = Child(platform, "below");
        below.transform.localPosition = new Vector3(0, -1.5f, 0);
        below.AddComponent<BoxCollider2D>().size = new Vector2(3, 2);
        below.AddComponent<pad_one_way>();
        platform.transform.position = new Vector3(0, 80, 0);
        var h = t.hero;
        h.transform.position = new Vector3(0, 83, 0);
        h.Body().gravityScale = 1.7f;
        Engine.Run(1f);
        // The hero falls from 83 and comes to rest at 81, with no vertical speed.
        Assert.Equal(81f, h.transform.position.y, 3);
        Assert.Equal(0f, h.Body().velocity.y);

        // Jumping from below, the hero passes up through it and stands on it again.
        h.transform.position = new Vector3(0, 76, 0);
        h.Body().velocity = new Vector2(0, 15);
        // The trigger under the platform turns the solid collider off as the hero rises through.
        RunUntil(() => !solid.enabled, 1);
        Assert.False(solid.enabled);
        RunUntil(() => h.Body().velocity.y < 0, 2);
        // Once the hero starts to fall, the collider is on again and the hero is above 82.
        Assert.True(solid.enabled);
        Assert.True(h.transform.position.y > 82);
        Engine.Run(1f);
        // The hero lands back on the platform at 81.
        Assert.Equal(81f, h.transform.position.y, 3);
    }
}
