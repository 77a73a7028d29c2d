using System.Linq;
using DigitalRuby.Pooling;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Support;

public class TowerTests : EngineTest
{
    [Fact]
    public void J17_the_hero_drops_in_above_the_start_with_its_stats_and_sprites_and_the_HUD_waits_for_landing()
    {
        global_value.currentCharacter = 2;
        global_value.strength = 3;
        global_value.agility = 3;
        var t = Tower(500);
        var h = t.hero;
        Assert.Equal(568.54f, h.startingJumpPower, 2);
        Assert.Equal(272.73f, h.startingJumpSidePower, 2);
        Assert.Same(h.hero2Side, h.currentSprites);
        Assert.Same(h.hero2Fall, h.heroJumpFallSprites);
        Assert.InRange(h.transform.position.y, 519.5f, 520f);
        Assert.Equal(-10f, h.Body().velocity.y, 0);
        var canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        Assert.False(canvas.enabled);
        Assert.True(h.dropBody.isPlaying);

        Engine.Run(0.5f);
        Assert.False(canvas.enabled);
        TapAt(h.transform.position - new Vector3(0, 4.6f, 0));
        RunUntil(() => h.Body().velocity.y > -1);
        Engine.Run(0.3f);
        Assert.True(canvas.enabled);
        Assert.True(h.dustGameObject.activeSelf);
        Assert.True(h.fallBodyAudio.isPlaying);
        Assert.False(h.dropBody.isPlaying);
    }

    [Fact]
    public void J18_a_tap_puts_the_pad_there_and_the_hero_jumps_off_it_recording_the_new_height()
    {
        PlayerPrefs.SetInt("gold", 1234);
        var t = Tower();
        Assert.Equal("1234", t.coins.GetComponent<Text>().text);
        var h = t.hero;
        var tap = h.transform.position - new Vector3(0.5f, 3, 0);
        TapAt(tap);
        Near(tap, t.pad.transform.position);
        Near(tap, GameObject.FindWithTag("collector").transform.position);
        Assert.False(t.pad.GetComponent<Collider2D>().enabled);
        Assert.True(t.pad.creationPlatform.isPlaying);
        Engine.Frame();
        Assert.True(t.pad.touchPusher.activeSelf);
        Engine.Run(0.1f);
        Assert.False(t.pad.touchPusher.activeSelf);

        RunUntil(() => h.Body().velocity.y > 5, 1);
        Assert.InRange(h.Body().velocity.y, 0.9f * 514 * 0.02f - 1, 1.1f * 514 * 0.02f);
        Assert.True(h.jump.isPlaying);
        Assert.Equal(tap.y, global_value.height, 3);
        t.height.jump_increment();
        Assert.Equal(((int)tap.y).ToString(), t.height.GetComponent<Text>().text);
        Assert.Equal(1, global_value.jumps_amount);

        // A lower pad makes the hero jump but keeps the height.
        h.Hold(new Vector3(0, tap.y - 2, 0));
        TapAt(new Vector3(0, tap.y - 2.5f, 0));
        Engine.Run(0.3f);
        Assert.True(h.Body().velocity.y > 5);
        Assert.Equal(tap.y, global_value.height, 3);
    }

    [Fact]
    public void Taps_place_pads_only_between_x_minus_5_and_5_before_the_final_fight_and_off_the_corner_in_it()
    {
        var t = Tower();
        var pad = t.pad.transform;
        var before = pad.position;
        TapAt(new Vector3(6, 20, 0));
        Assert.Equal(before, pad.position);
        TapAt(new Vector3(4.9f, 20, 0));
        Assert.Equal(4.9f, pad.position.x, 3);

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
        var t = Tower();
        var h = t.hero;
        Engine.Run(0.3f);
        h.Hold(t.pad.transform.position + new Vector3(0, 0.5f, 0));
        RunUntil(() => h.Body().velocity.y > 5, 1);
        h.Body().velocity = new Vector2(0, 0);
        Engine.Run(0.4f);
        Assert.Equal(0f, h.Body().velocity.y);
        Engine.Run(0.2f);
        Assert.True(h.Body().velocity.y > 5);

        h.Hold(new Vector3(3, 40, 0));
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
        Assert.Equal(-300 * 0.02f, h.Body().velocity.x, 3);
    }

    [Fact]
    public void The_jump_button_gives_the_first_jump_and_shows_the_pad()
    {
        var t = Tower();
        t.pad.gameObject.SetActive(false);
        t.hero.JumpFromButton();
        Assert.False(t.hero.jumpButton.activeSelf);
        Assert.True(t.pad.gameObject.activeSelf);
        Assert.True(t.hero.Body().velocity.y > 9);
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
        float size = 10.3f * 1280 / 720;
        Assert.Equal(500 + size + 0.3f, cam.position.y, 3);
        Assert.Equal(-size - 4.5f, cam.GetComponent<BoxCollider2D>().offset.y, 3);

        var h = t.hero;
        h.Hold(new Vector3(0, 530, 0));
        h.Body().velocity = new Vector2(0, 3);
        Engine.Frame();
        Assert.Equal(529.2f, cam.position.y, 3);
        h.transform.position = new Vector3(0, 535, 0);
        h.Body().velocity = new Vector2(0, -3);
        Engine.Frame();
        Assert.Equal(529.2f, cam.position.y, 3);

        h.Body().isKinematic = false;
        RunUntil(() => Time.timeScale == 0);
        Assert.True(t.menu.death_menu_items[0].activeSelf);
        Assert.True(h.transform.position.y < cam.position.y - size);
        int deaths = Engine.AnalyticsEvents.Count(e => e.name == "Death");
        Time.timeScale = 1;
        Engine.Run(0.2f);
        Assert.Equal(deaths, Engine.AnalyticsEvents.Count(e => e.name == "Death"));
    }

    [Fact]
    public void J19_ambient_light_brightens_near_level_3_and_the_boss_lock_holds_then_slowly_releases_the_camera()
    {
        var t = Tower();
        var cam = Camera.main.transform;
        var lightCam = t.camera.lightCamera;
        Assert.Equal(0.16f, lightCam.backgroundColor.r, 3);
        cam.position = new Vector3(0, global_value.levelBeginings[2] - 30, -5);
        Engine.Frame();
        Assert.Equal(0.36f, lightCam.backgroundColor.r, 2);
        Assert.Equal(0.5f - 0.36f, t.camera.heroLight.Color.a, 2);
        cam.position = new Vector3(0, global_value.levelBeginings[2], -5);
        Engine.Frame();
        Assert.Equal(0.5f, lightCam.backgroundColor.r, 3);
        Assert.False(Light2D.LightingSystem.Instance.enabled);

        var h = t.hero;
        h.Hold(new Vector3(0, cam.position.y + 10, 0));
        h.Body().velocity = new Vector2(0, 5);
        t.camera.BlockCamera();
        Engine.Frame();
        float held = cam.position.y;
        Assert.Equal(held, cam.position.y);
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
        rooms.backWall2 = new[] { back2 };
        Engine.Run(0.5f);
        float top = rooms.currentRooms.Max(r => r.transform.position.y);
        Assert.True(top > rooms.transform.position.y + 10);
        var first = rooms.currentRooms[0];
        Assert.Equal(4.8f, first.transform.position.y, 3);
        Assert.Equal(5, first.transform.childCount);
        Assert.Contains(Enumerable.Range(0, 5), i => first.transform.GetChild(i).tag == "wall");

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
        Engine.Run(2.1f);
        var ghosts = Object.FindObjectsOfType<ghost_AI>().Select(g => g.gameObject).ToArray();
        Assert.InRange(ghosts.Length, 1, 3);
        Assert.Contains(ghosts, g => g.transform.position.y == 85f);
        Assert.Single(Object.FindObjectsOfType<firefly_AI>());

        // Back in the pool, a monster is handed out again rather than copied anew.
        var pooled = ghosts[0];
        SpawningPool.ReturnToCache(pooled);
        Assert.False(pooled.activeSelf);
        t.monsters.is_spawn_blocked = true;
        t.hero.transform.position = new Vector3(0, 200, 0);
        Engine.Run(1f);
        Assert.Equal(ghosts.Length - 1, Object.FindObjectsOfType<ghost_AI>().Length);
        Assert.Single(Object.FindObjectsOfType<firefly_AI>());
        t.monsters.UnBlockSpawn();
        Engine.Run(1f);
        Assert.True(pooled.activeSelf);
        Assert.Equal(215f, pooled.transform.position.y);
    }
}
