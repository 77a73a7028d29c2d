/*
 * Tests that drive the tower scene frame by frame through the Support builders and the Engine's
 * simulated time and taps. They check the hero's drop, landing and jumps, the tap pads, the camera
 * and its light, the rooms, the monster spawner and its pool, the gold pickups and the laser.
 * Static settings in global_value and PlayerPrefs are set before Tower or Playing builds the
 * scene, because the scene reads them when it starts. Most checks hold the hero still with Hold,
 * place objects or the camera by hand, advance a known time, and then read positions, velocities,
 * tags and HUD text.
 */
using System.Linq;
using DigitalRuby.Pooling;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Support;

public class TowerTests : EngineTest
{
    [Fact]
    public void J17_the_hero_drops_in_above_the_start_with_its_stats_and_sprites_lands_and_jumps_from_the_button()
    {
        // Character, strength and agility are set before the build, since the jump powers and
        // sprite sets checked next are taken from them at start.
        global_value.currentCharacter = 2;
        global_value.strength = 3;
        global_value.agility = 3;
        var t = Tower(500);
        var h = t.hero;
        // These are the expected powers for character 2 with strength 3 and agility 3, together
        // with character 2's side and fall sprites.
        Assert.Equal(568.54f, h.startingJumpPower, 2);
        Assert.Equal(272.73f, h.startingJumpSidePower, 2);
        Assert.Same(h.hero2Side, h.currentSprites);
        Assert.Same(h.hero2Fall, h.heroJumpFallSprites);
        // With start 500 the hero begins about 20 above the start. After the single frame that
        // Tower runs, it is between 519.5 and 520, falling at -10 (checked to whole units), with
        // its drop sound playing and the HUD hidden.
        Assert.InRange(h.transform.position.y, 519.5f, 520f);
        Assert.Equal(-10f, h.Body().velocity.y, 0);
        var canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        Assert.False(canvas.enabled);
        Assert.True(h.dropBody.isPlaying);

        // Half a second in, the hero is still falling: the HUD stays off and the tap pad is still
        // inactive.
        Engine.Run(0.5f);
        Assert.False(canvas.enabled);
        Assert.False(t.pad.gameObject.activeSelf);

        // Untouched, the hero lands on the floor at the start height, and the HUD comes back.
        RunUntil(() => canvas.enabled, 3);
        Assert.True(canvas.enabled);
        // The hero rests at 500.75, stopped, with its dust showing and the landing sound playing.
        Assert.Equal(500.75f, h.transform.position.y, 3);
        Assert.Equal(0f, h.Body().velocity.y);
        Assert.True(h.dustGameObject.activeSelf);
        Assert.True(h.fallBodyAudio.isPlaying);
        Assert.False(h.dropBody.isPlaying);

        // The jump button gives the first jump and switches the tap pad on.
        h.JumpFromButton();
        // The button hides itself once it has given the jump.
        Assert.False(h.jumpButton.activeSelf);
        Assert.True(t.pad.gameObject.activeSelf);
        Engine.Run(0.5f);
        Assert.True(h.transform.position.y > 502);
    }

    [Fact]
    public void J18_a_tap_puts_the_pad_there_and_the_hero_jumps_off_it_recording_the_new_height()
    {
        // Gold is set before the scene starts, so the coin text shows 1234.
        PlayerPrefs.SetInt("gold", 1234);
        var t = Playing();
        Assert.Equal("1234", t.coins.GetComponent<Text>().text);
        var h = t.hero;
        // The hero falls from 20, as from the top of a jump.
        h.Hold(new Vector3(0, 20, 0));
        h.Body().gravityScale = 1.7f;
        // The tap point is (-0.5, 17, 0): half a unit left of the hero held at (0, 20, 0) and 3
        // below it.
        var tap = h.transform.position - new Vector3(0.5f, 3, 0);
        TapAt(tap);
        // Both the pad and the object tagged "collector" move to the tap. Right after the tap, the
        // pad's collider is off and its creation sound is playing.
        Near(tap, t.pad.transform.position);
        Near(tap, GameObject.FindWithTag("collector").transform.position);
        Assert.False(t.pad.GetComponent<Collider2D>().enabled);
        Assert.True(t.pad.creationPlatform.isPlaying);
        // The pusher is on in the next frame and off again within 0.1 s.
        Engine.Frame();
        Assert.True(t.pad.touchPusher.activeSelf);
        Engine.Run(0.1f);
        Assert.False(t.pad.touchPusher.activeSelf);

        // Waits up to a second for the bounce. Since 514 * 0.02 is 10.28, the accepted range runs
        // from 8.252 to 11.308.
        RunUntil(() => h.Body().velocity.y > 5, 1);
        Assert.InRange(h.Body().velocity.y, 0.9f * 514 * 0.02f - 1, 1.1f * 514 * 0.02f);
        Assert.True(h.jump.isPlaying);
        // The recorded height is the pad's 17, not the hero's position. The text is refreshed by
        // calling jump_increment directly and shows the truncated "17"; one jump is counted.
        Assert.Equal(tap.y, global_value.height, 3);
        t.height.jump_increment();
        Assert.Equal(((int)tap.y).ToString(), t.height.GetComponent<Text>().text);
        Assert.Equal(1, global_value.jumps_amount);

        // A lower pad makes the hero jump but keeps the height.
        h.Hold(new Vector3(0, tap.y - 2, 0));
        h.Body().gravityScale = 1.7f;
        TapAt(new Vector3(0, tap.y - 3.5f, 0));
        RunUntil(() => h.Body().velocity.y > 5, 1);
        Assert.True(h.Body().velocity.y > 5);
        Assert.Equal(tap.y, global_value.height, 3);
    }

    [Fact]
    public void Taps_place_pads_only_between_x_minus_5_and_5_before_the_final_fight_and_off_the_corner_in_it()
    {
        var t = Playing();
        var pad = t.pad.transform;
        var before = pad.position;
        // A tap at x = 6 lies outside the range, so the pad does not move; a tap at 4.9 is
        // accepted.
        TapAt(new Vector3(6, 20, 0));
        Assert.Equal(before, pad.position);
        TapAt(new Vector3(4.9f, 20, 0));
        Assert.Equal(4.9f, pad.position.x, 3);

        // With the final fight flag set and the camera at 3505 with a half-height of 20, x = 13 is
        // refused at height 3504 but accepted at 3510.
        t.pad.isFinalFightBegun = true;
        Camera.main.transform.position = new Vector3(0, 3505, -5);
        Camera.main.orthographicSize = 20;
        TapAt(new Vector3(13, 3504, 0));
        Assert.Equal(4.9f, pad.position.x, 3);
        TapAt(new Vector3(13, 3510, 0));
        Near(new Vector3(13, 3510, 0), pad.position);
    }

    [Fact]
    public void Resting_on_a_pad_jumps_again_after_half_a_second_and_walls_and_slides_bounce()
    {
        var t = Playing();
        var h = t.hero;
        Engine.Run(0.3f);
        h.Hold(t.pad.transform.position + new Vector3(0, 0.5f, 0));
        RunUntil(() => h.Body().velocity.y > 5, 1);
        // After the pad's jump the velocity is cleared by hand. With gravity off the hero stays on
        // the pad, and the next jump comes between 0.4 and 0.6 s later.
        h.Body().velocity = new Vector2(0, 0);
        Engine.Run(0.4f);
        Assert.Equal(0f, h.Body().velocity.y);
        Engine.Run(0.2f);
        Assert.True(h.Body().velocity.y > 5);

        h.Hold(new Vector3(3, 40, 0));
        // A wall tagged "wall" is placed at the hero's point while the hero moves right at 4. One
        // frame later, the x velocity is reversed to below -3.5.
        var wall = Scenes.Obj("wall", null, "wall");
        wall.AddComponent<BoxCollider2D>();
        h.Body().velocity = new Vector2(4, 1);
        wall.transform.position = new Vector3(3, 40, 0);
        Engine.Frame();
        Assert.True(h.Body().velocity.x < -3.5f);

        var slide = Scenes.Obj("slide", null, "slide");
        slide.AddComponent<BoxCollider2D>();
        slide.transform.position = new Vector3(3, 60, 0);
        h.transform.position = new Vector3(3, 60, 0);
        Engine.Frame();
        // The slide sets the x velocity to -300 * 0.02, which is -6.
        Assert.Equal(-300 * 0.02f, h.Body().velocity.x, 3);

        // A platform bounces the hero only when it sits well below the camera's lower edge.
        var platform = Scenes.Obj("platform", null, "platform");
        platform.AddComponent<BoxCollider2D>();
        // The lower edge is the camera's y minus its orthographic size.
        float bottom = Camera.main.transform.position.y - Camera.main.orthographicSize;
        platform.transform.position = new Vector3(-2, bottom - 1, 0);
        h.transform.position = platform.transform.position;
        h.Body().velocity = new Vector2(0, -3);
        Engine.Frame();
        // At 1 below the edge there is no bounce, and the falling velocity of -3 is kept.
        Assert.Equal(-3f, h.Body().velocity.y, 1);
        // The platform moves to 2 below the edge, and the hero is taken away for a frame before
        // being put back, so the second touch starts anew. The bounce sets the velocity to (50 *
        // 0.02, 500 * 0.02), which is (1, 10).
        platform.transform.position = new Vector3(-2, bottom - 2, 0);
        h.transform.position = new Vector3(-2, 100, 0);
        Engine.Frame();
        h.transform.position = platform.transform.position;
        Engine.Frame();
        Assert.Equal(new Vector2(50 * 0.02f, 500 * 0.02f), h.Body().velocity);
    }

    [Fact]
    public void In_a_boss_fight_jumps_are_weaker_and_record_no_height()
    {
        var t = Tower();
        var h = t.hero;
        h.Hold(new Vector3(0, 30, 0));
        h.Boss_Fight_Begin();
        Engine.Frame();
        t.pad.transform.position = new Vector3(0, 29, 0);
        h.Jump();
        // A boss jump is 0.7 * 10.28 = 7.196, so the range is 6.48 to 7.92. The height stays at 0
        // until the fight ends; after that, a jump records the pad's 29.
        Assert.InRange(h.Body().velocity.y, 0.9f * 0.7f * 514 * 0.02f, 1.1f * 0.7f * 514 * 0.02f);
        Assert.Equal(0f, global_value.height);
        h.Boss_Fight_End();
        Engine.Frame();
        h.Jump();
        Assert.Equal(29f, global_value.height);
    }

    [Fact]
    public void J19_the_camera_starts_above_the_start_follows_only_upward_and_catches_a_falling_hero_once()
    {
        var t = Tower(500);
        var cam = Camera.main.transform;
        // size is 10.3 * 1280 / 720, about 18.311. For start 500 the camera sits at about 518.611,
        // and its collider offset is about -22.811.
        float size = 10.3f * 1280 / 720;
        Assert.Equal(500 + size + 0.3f, cam.position.y, 3);
        Assert.Equal(-size - 4.5f, cam.GetComponent<BoxCollider2D>().offset.y, 3);

        var h = t.hero;
        h.Hold(new Vector3(0, 530, 0));
        h.Body().velocity = new Vector2(0, 3);
        Engine.Frame();
        // While the hero rises at 3 from 530, the camera follows 0.8 below it. A falling hero at
        // 535 leaves the camera where it was.
        Assert.Equal(h.transform.position.y - 0.8f, cam.position.y, 3);
        float followed = cam.position.y;
        h.transform.position = new Vector3(0, 535, 0);
        h.Body().velocity = new Vector2(0, -3);
        Engine.Frame();
        Assert.Equal(followed, cam.position.y);

        h.Body().gravityScale = 1.7f;
        // With gravity restored, the hero falls below the camera's lower edge. Death sets
        // timeScale to 0 and shows the death menu.
        RunUntil(() => Time.timeScale == 0);
        Assert.True(t.menu.death_menu_items[0].activeSelf);
        Assert.True(h.transform.position.y < cam.position.y - size);
        int deaths = Engine.AnalyticsEvents.Count(e => e.name == "Death");
        Time.timeScale = 1;
        Engine.Run(0.2f);
        // Resuming time for 0.2 s adds no further "Death" event, so the fall is caught only once.
        Assert.Equal(deaths, Engine.AnalyticsEvents.Count(e => e.name == "Death"));
    }

    [Fact]
    public void J19_ambient_light_brightens_near_level_3_and_the_boss_lock_holds_then_slowly_releases_the_camera()
    {
        var t = Tower();
        var cam = Camera.main.transform;
        var lightCam = t.camera.lightCamera;
        // The light camera's red starts at 0.16. Thirty units below the third level's start it is
        // 0.36, and the hero light's alpha is 0.14. At the level start it reaches 0.5, with the 2D
        // lighting and the hero light switched off.
        Assert.Equal(0.16f, lightCam.backgroundColor.r, 3);
        cam.position = new Vector3(0, global_value.levelBeginings[2] - 30, -5);
        Engine.Frame();
        Assert.Equal(0.36f, lightCam.backgroundColor.r, 2);
        Assert.Equal(0.5f - 0.36f, t.camera.heroLight.Color.a, 2);
        cam.position = new Vector3(0, global_value.levelBeginings[2], -5);
        Engine.Frame();
        Assert.Equal(0.5f, lightCam.backgroundColor.r, 3);
        Assert.False(Light2D.LightingSystem.Instance.enabled);
        Assert.False(t.camera.heroLight.gameObject.activeSelf);

        var h = t.hero;
        // The hero is held 10 above the camera and given a rising velocity. While the camera is
        // blocked it stays at held. After unblocking it moves 1 to 3 units up in 0.3 s while still
        // flagged as blocked. Within 3 more seconds it is released and ends above the hero.
        h.Hold(new Vector3(0, cam.position.y + 10, 0));
        float held = cam.position.y;
        h.Body().velocity = new Vector2(0, 5);
        t.camera.BlockCamera();
        Engine.Frame();
        Assert.Equal(held, cam.position.y);
        h.Body().velocity = new Vector2(0, 0);
        t.camera.UnblockCamera();
        Engine.Run(0.3f);
        Assert.InRange(cam.position.y, held + 1, held + 3);
        Assert.True(t.camera.isCamBlocked);
        Engine.Run(3f);
        Assert.False(t.camera.isCamBlocked);
        Assert.True(cam.position.y > h.transform.position.y);
    }

    [Fact]
    public void J20_rooms_are_added_above_and_removed_below_and_walls_restyle_by_level_band()
    {
        var t = Tower();
        var rooms = t.rooms;
        var back2 = Engine.Prefab("backWall2");
        back2.AddComponent<SpriteRenderer>();
        // The back wall prefabs are swapped for a single backWall2 before any frame runs, so the
        // later check can see that this set is the one in use.
        rooms.backWall2 = new[] { back2 };
        Engine.Run(0.5f);
        float top = rooms.currentRooms.Max(r => r.transform.position.y);
        Assert.True(top > rooms.transform.position.y + 10);
        var first = rooms.currentRooms[0];
        // The first room sits at 4.8 and has five children, at least one of them tagged "wall".
        Assert.Equal(4.8f, first.transform.position.y, 3);
        Assert.Equal(5, first.transform.childCount);
        Assert.Contains(Enumerable.Range(0, 5), i => first.transform.GetChild(i).tag == "wall");

        // The camera script is off, so the camera stays at 480. After 3 s the first room has been
        // destroyed (Unity's == null), and every remaining room lies above 400.
        Camera.main.GetComponent<camera_script>().enabled = false;
        Camera.main.transform.position = new Vector3(0, 480, -5);
        Engine.Run(3f);
        Assert.True(first == null);
        Assert.All(rooms.currentRooms, r => Assert.True(r.transform.position.y > 400));
        Assert.Same(rooms.backWall2, rooms.Wall_Back_Prefabs);
    }

    [Fact]
    public void J21_monsters_and_gold_come_from_the_pool_above_the_hero_and_stop_while_blocked()
    {
        var t = Tower();
        t.hero.Hold(new Vector3(0, 70, 0));
        // With the hero held at 70, 2.1 s yields one to three ghosts, one of them at exactly 85,
        // 15 above the hero, plus a single firefly.
        Engine.Run(2.1f);
        var ghosts = Object.FindObjectsOfType<ghost_AI>().Select(g => g.gameObject).ToArray();
        Assert.InRange(ghosts.Length, 1, 3);
        Assert.Contains(ghosts, g => g.transform.position.y == 85f);
        Assert.Single(Object.FindObjectsOfType<firefly_AI>());

        // Back in the pool, a monster is handed out again rather than copied anew.
        var pooled = ghosts[0];
        SpawningPool.ReturnToCache(pooled);
        Assert.False(pooled.activeSelf);
        // With spawning blocked and the hero at 200, a second passes with no new ghost, so the
        // count is one below the earlier one.
        t.monsters.is_spawn_blocked = true;
        t.hero.transform.position = new Vector3(0, 200, 0);
        Engine.Run(1f);
        Assert.Equal(ghosts.Length - 1, Object.FindObjectsOfType<ghost_AI>().Length);
        Assert.Single(Object.FindObjectsOfType<firefly_AI>());
        t.monsters.UnBlockSpawn();
        Engine.Run(1f);
        // After unblocking, the pool hands out the returned ghost again, placed at 215, which is
        // 200 + 15.
        Assert.True(pooled.activeSelf);
        Assert.Equal(215f, pooled.transform.position.y);
    }
    [Fact]
    public void The_spawner_takes_its_monster_list_from_its_own_level_band()
    {
        var t = Tower();
        t.monsters.monstersL2 = new[] { "bat" };
        SpawningPool.AddPrefab("bat", Bat());
        // The camera script is off so the camera stays where it is set. At 468 only ghosts appear;
        // at 469 the level 2 list of bats is used, so the band boundary lies between the two.
        t.camera.enabled = false;
        Camera.main.transform.position = new Vector3(0, 468, -5);
        t.hero.Hold(new Vector3(0, 30, 0));
        Engine.Run(2.1f);
        Assert.Empty(Object.FindObjectsOfType<bat_AI>());
        Assert.NotEmpty(Object.FindObjectsOfType<ghost_AI>());

        Camera.main.transform.position = new Vector3(0, 469, -5);
        t.hero.transform.position = new Vector3(0, 500, 0);
        Engine.Run(1f);
        Assert.NotEmpty(Object.FindObjectsOfType<bat_AI>());
    }
}


public class PickupAndLaserTests : EngineTest
{
    /// <summary>
    /// Reads the saved gold total.
    /// </summary>
    static int Gold() => PlayerPrefs.GetInt("gold");

    [Fact]
    public void J22_a_tapped_firefly_pays_its_gold_once_with_the_coins_effect_and_the_HUD_count()
    {
        PlayerPrefs.SetInt("gold", 100);
        var t = Tower();
        t.hero.Hold(new Vector3(0, 30, 0));
        var fly = Spawn("firefly", Scenes.FireflyPrefab(), new Vector3(0, 35, 0));
        Engine.Run(0.7f);
        var before = fly.transform.position;
        Engine.Run(0.5f);
        // Between 0.7 and 1.2 s after spawning, the firefly has moved more than 0.1.
        Assert.True((fly.transform.position - before).magnitude > 0.1f);

        TapAt(fly.transform.position);
        Engine.Frame();
        int paid = Gold() - 100;
        // One tap pays between 100 and 124. The same amount goes into collected_treasure and the
        // HUD text, and the coins effect and the firefly's gold child come on.
        Assert.InRange(paid, 100, 124);
        Assert.Equal(paid, global_value.collected_treasure);
        Assert.True(t.coinsEffect.isPlaying);
        Assert.Equal((100 + paid).ToString(), t.coins.GetComponent<Text>().text);
        Assert.True(fly.GetComponent<firefly_AI>().child_gold_collect.activeSelf);

        Engine.Run(0.2f);
        TapAt(fly.transform.position);
        Engine.Frame();
        // A second tap 0.2 s later pays nothing more.
        Assert.Equal(100 + paid, Gold());
    }

    [Fact]
    public void Each_pickup_pays_its_own_gold_range()
    {
        var t = Tower();
        t.hero.Hold(new Vector3(0, 30, 0));
        // Returns the gold gained from one tap and the frame after it.
        int Collect(GameObject pickup)
        {
            int before = Gold();
            TapAt(pickup.transform.position);
            Engine.Frame();
            return Gold() - before;
        }
        var chest = Spawn("chest", Chest(), new Vector3(0, 36, 0));
        Engine.Run(0.2f);
        // Within 0.2 s the chest moves to x = ±8.75. It pays 125 to 174, and 0.3 s after opening
        // it shows its third frame.
        Assert.Equal(8.75f, System.Math.Abs(chest.transform.position.x));
        Assert.InRange(Collect(chest), 125, 174);
        Engine.Run(0.3f);
        Assert.Same(chest.GetComponent<treasure_AI>().treasure_open_sprites[2], chest.GetComponent<SpriteRenderer>().sprite);

        var bird = Spawn("bird", Bird(), new Vector3(0, 30, 0));
        Engine.Run(0.12f);
        Engine.Run(5f);
        // After about 5.12 s the bird is within 0.5 of (-21, 43), and it pays 175 to 224.
        Near(new Vector3(-21, 43, 0), bird.transform.position, 0.5f);
        Assert.InRange(Collect(bird), 175, 224);

        var satellite = Spawn("satellite", Satellite(), new Vector3(0, 0, 0));
        Engine.Run(0.5f);
        Assert.InRange(satellite.transform.position.y, 28f, 32f);
        // The satellite pays 225 to 299 and is inactive 3 s later.
        Assert.InRange(Collect(satellite), 225, 299);
        Engine.Run(3f);
        Assert.False(satellite.activeSelf);
    }

    [Fact]
    public void Pickups_go_back_to_the_pool_once_the_hero_is_past_and_their_spline_stops()
    {
        var t = Tower();
        t.hero.Hold(new Vector3(0, 30, 0));
        var bird = Spawn("bird", Bird(), new Vector3(0, 30, 0));
        Engine.Run(4f);
        t.hero.transform.position = new Vector3(0, 60, 0);
        Engine.Run(2f);
        // Once the hero moves 30 units above it, the bird goes back to the pool within 2 s.
        // Reactivating it for a frame does not move it, and the pool then hands out this same
        // bird.
        Assert.False(bird.activeSelf);
        var stopped = bird.transform.position;
        bird.SetActive(true);
        Engine.Frame();
        Assert.Equal(stopped, bird.transform.position);
        Assert.Same(bird, SpawningPool.CreateFromCache("bird"));
    }

    [Fact]
    public void J23_the_laser_kills_the_nearest_enemy_in_range_spends_a_charge_and_cools_down()
    {
        var t = Tower();
        // Spawning is blocked, so only the three ghosts placed here exist. They sit 3, 4 and 6.5
        // from the hero at (0, 30).
        t.monsters.is_spawn_blocked = true;
        t.hero.Hold(new Vector3(0, 30, 0));
        var laser = t.laser;
        Assert.Equal("3", laser.countChargesTEXT.text);
        var near = Spawn("ghost", Scenes.GhostPrefab(), new Vector3(3, 30, 0));
        var far = SpawningPool.CreateFromCache("ghost");
        far.transform.position = new Vector3(0, 34, 0);
        var outOfRange = SpawningPool.CreateFromCache("ghost");
        outOfRange.transform.position = new Vector3(0, 36.5f, 0);
        laser.PewPewPew();
        Engine.Frame();
        // The first shot removes only the nearest ghost, drops the charges to 2, shows the beam
        // sprite and resets the cooldown fill to near 0.
        Assert.False(near.activeSelf);
        Assert.True(far.activeSelf);
        Assert.Equal("2", laser.countChargesTEXT.text);
        Assert.True(laser.spriteRenderers[0].enabled);
        Assert.True(laser.coolDownImg.GetComponent<Image>().fillAmount < 0.05f);

        laser.PewPewPew();
        Engine.Frame();
        // A shot during cooldown does nothing. After 1.7 s the beam is off, and the next shot
        // takes the ghost at 4.
        Assert.True(far.activeSelf);
        Engine.Run(1.7f);
        Assert.False(laser.spriteRenderers[0].enabled);
        laser.PewPewPew();
        Engine.Frame();
        Assert.False(far.activeSelf);
        Engine.Run(1.8f);
        laser.PewPewPew();
        Engine.Frame();
        // 1.8 s later, the ghost at 6.5 is out of range: it survives and the charges stay at 1.
        Assert.True(outOfRange.activeSelf);
        Assert.Equal("1", laser.countChargesTEXT.text);
        // The ghost returned first is the next one the pool hands out.
        Assert.Same(near, SpawningPool.CreateFromCache("ghost"));
    }

    [Fact]
    public void Intellect_adds_laser_range_charges_and_a_shorter_cooldown()
    {
        // Intellect is set before the build, giving 5 charges, a range that reaches 6.5 and a
        // cooldown of 2.9.
        global_value.intelect = 0.66f;
        var t = Tower();
        t.hero.Hold(new Vector3(0, 30, 0));
        Assert.Equal("5", t.laser.countChargesTEXT.text);
        var ghost = Spawn("ghost", Scenes.GhostPrefab(), new Vector3(0, 36.5f, 0));
        t.laser.PewPewPew();
        Engine.Frame();
        Assert.False(ghost.activeSelf);
        Assert.Equal(2.9f, t.laser.cooldownTime, 3);
    }

    [Fact]
    public void Each_enemy_kind_that_the_laser_hits_dies_its_own_way()
    {
        var t = Playing();
        t.hero.Hold(new Vector3(0, 30, 0));
        t.laser.startCountСharges = 20;
        // Start is run again after raising the charges to 20, so the new count takes effect for
        // the shots below.
        t.laser.Start();
        // Shoot places the enemy at (2, 30), lets a frame pass, fires and lets another frame pass.
        // Cool waits 2 s before the next kind.
        void Shoot(GameObject enemy)
        {
            enemy.transform.position = new Vector3(2, 30, 0);
            Engine.Frame();
            t.laser.PewPewPew();
            Engine.Frame();
        }
        void Cool() => Engine.Run(2f);

        var bat = Spawn("bat", Bat(), new Vector3(2, 30, 0));
        Shoot(bat);
        // A hit bat is retagged "triangle", falls below 29 within a second and is back in the pool
        // by 2.1 s.
        Assert.Equal("triangle", bat.tag);
        Engine.Run(1f);
        Assert.True(bat.transform.position.y < 29);
        Engine.Run(1.1f);
        Assert.False(bat.activeSelf);

        var boom = Spawn("BOOMbat", BoomBat(), new Vector3(2, 30, 0));
        Shoot(boom);
        // The BOOMbat shows its explosion and plays the shared burst sound.
        Assert.True(boom.GetComponent<BOOMbatAI>().explosion.activeSelf);
        Assert.True(BatBurst().isPlaying);
        Cool();
        Assert.False(boom.activeSelf);

        foreach (var name in new[] { "StoneTurret", "LaserTurret" })
        {
            var turret = Spawn(name, StoneTurret(name), new Vector3(2, 30, 0));
            // Each turret gets 0.3 s before the shot; being hit hides its head.
            Engine.Run(0.3f);
            Shoot(turret);
            Assert.False(turret.GetComponent<shoot_AI>().headRenderer.enabled);
            Cool();
            Assert.False(turret.activeSelf);
        }

        var drone = Spawn("drone", Drone(), new Vector3(2, 30, 0));
        Shoot(drone);
        // A hit drone shows its dust, gets a gravity scale of 1 and is inactive by 4.1 s.
        Assert.True(drone.GetComponent<drone_AI>().dustPS.activeSelf);
        Assert.Equal(1f, drone.GetComponent<Rigidbody2D>().gravityScale);
        Engine.Run(4.1f);
        Assert.False(drone.activeSelf);

        var spider = Spawn("TeslaSpider", Spider(), new Vector3(2, 30, 0));
        Engine.Run(0.6f);
        Shoot(spider);
        // After 0.6 s of life, the hit spider's collider radius is 1, and it is gone by 3.1 s.
        Assert.Equal(1f, spider.GetComponent<Spider_AI>().colliderSpider.radius);
        Engine.Run(3.1f);
        Assert.False(spider.activeSelf);

        // The boss bat and the final drone are made with Instantiate rather than the pool, so
        // their end is checked as destroyed (== null) rather than inactive.
        var bossBat = Object.Instantiate(BossBat());
        Shoot(bossBat);
        Engine.Run(2.2f);
        Assert.True(bossBat == null);

        var finalDrone = Object.Instantiate(Drone("droneFINALFIGHT"));
        Shoot(finalDrone);
        Assert.True(finalDrone.GetComponent<drone_AI_finalFight>().dustPS.activeSelf);
        Engine.Run(4.1f);
        Assert.True(finalDrone == null);

        var ricochet = Spawn("ricochet turret", RicochetTurret(), new Vector3(2, 30, 0));
        Engine.Run(0.6f);
        Shoot(ricochet);
        // The hit ricochet turret shows its shards and is inactive after the cooldown.
        Assert.True(ricochet.GetComponent<ricochetTurrret_AI>().shards.activeSelf);
        Cool();
        Assert.False(ricochet.activeSelf);
        // No engine errors may be logged across all of these kinds.
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
    }
}
