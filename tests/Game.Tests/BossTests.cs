/*
 * Integration tests that drive the game's boss, final-fight and scenery scripts through the stub
 * engine and check the state they leave behind. Each test builds its objects by hand or through
 * the Tower, Playing and Scenes helpers, and assigns the scripts' public fields while the parent
 * object is still inactive. Only then does it switch the parent on, so the scripts' first
 * lifecycle messages already see that wiring. Time then advances with Engine.Frame, Engine.Run or
 * RunUntil, and the asserts read flags, active states, sprites, audio and Time.timeScale. Several
 * tests repeat the same Hold call before each frame so the hero stays where the test placed it.
 */
using System.Collections.Generic;
using System.Linq;
using DigitalRuby.Pooling;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Support;

public class BossTests : EngineTest
{
    [Fact]
    public void J36_the_boss_bat_locks_the_camera_slows_time_sends_seven_bats_then_fades_and_spawning_resumes()
    {
        var t = Tower();
        var h = t.hero;
        h.Hold(new Vector3(0, 30, 0));
        var cam = Camera.main.transform;
        // The boss parent starts inactive and is switched on only after the boss, swarm and block
        // collider are wired to it.
        var parent = Scenes.Obj("BossBat", active: false);
        var block = parent.AddComponent<BoxCollider2D>();
        var bossObj = Child(parent, "boss");
        bossObj.AddComponent<BoxCollider2D>();
        var boss = bossObj.AddComponent<boss_bat_AI>();
        (boss.parent_obj, boss.parent_transform, boss.block_collider) = (parent, parent.transform, block);
        (boss.monster_prefab, boss.generateMonstersScript, boss.audioSlowMotion) = (BossBat(), t.monsters, bossObj.AddComponent<AudioSource>());
        var swarm = Child(parent, "swarm").AddComponent<boss_bat_swarm>();
        swarm.swarm = new[] { Child(swarm.gameObject, "swarmBat0"), Child(swarm.gameObject, "swarmBat1") };
        // Puts the boss five units above the camera, which is the position the camera lock is
        // tested against.
        parent.transform.position = new Vector3(0, cam.position.y + 5, 0);
        parent.SetActive(true);

        // A tenth of a second is enough for the fight to start: the camera is blocked, spawning is
        // blocked, the slow-motion audio plays and time runs at 0.9.
        Engine.Run(0.1f);
        Assert.True(t.camera.isCamBlocked);
        Assert.True(t.monsters.is_spawn_blocked);
        Assert.True(boss.audioSlowMotion.isPlaying);
        Assert.Equal(0.9f, Time.timeScale);
        // Time.timeScale is rounded to two places into a set, so the assert after the loop checks
        // every value seen, not the order in which they appeared.
        var scales = new HashSet<float>();
        var swarmX = new List<float>();
        float Bats() => Object.FindObjectsOfType<batAI_Boss>().Length;
        // The loop is capped at 1000 frames so a boss that never sends its seventh bat fails the
        // assert instead of hanging.
        for (int i = 0; i < 1000 && Bats() < 7; i++)
        {
            h.Hold(new Vector3(0, 30, 0));
            Engine.Frame();
            scales.Add((float)System.Math.Round(Time.timeScale, 2));
            // Records the first swarm bat's local x each frame; the asserts then require the swing
            // to reach between 5 and 6.5 units on both sides.
            swarmX.Add(swarm.swarm[0].transform.localPosition.x);
        }
        Assert.Equal(7, Bats());
        Assert.Equal(new[] { 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f }, scales.OrderBy(s => s));
        Assert.InRange(swarmX.Min(), -6.5f, -5);
        Assert.InRange(swarmX.Max(), 5, 6.5f);
        Assert.False(t.monsters.is_spawn_blocked);

        // The bats cling like bats; a jump drops them and they are destroyed.
        RunUntil(() => { h.Hold(new Vector3(0, 30, 0)); return h.batsCurrent.Count == 7; }, 3);
        Assert.Equal(7, h.batsCurrent.Count);
        t.pad.transform.position = h.transform.position - new Vector3(0, 1, 0);
        h.Jump();
        h.Hold(new Vector3(0, 30, 0));
        Engine.Run(2.2f);
        Assert.Equal(0, Bats());

        // The stub's == treats a destroyed object as null, so this passes once the whole boss
        // parent has been destroyed.
        Engine.Run(3f);
        Assert.True(parent == null);
        RunUntil(() => { h.Hold(new Vector3(0, 30, 0)); return !t.camera.isCamBlocked; }, 8);
        Assert.False(t.camera.isCamBlocked);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J36_past_a_start_of_300_the_boss_is_gone()
    {
        // A start height of 500, past the 300 in the test name, makes the boss remove its parent
        // on the very first frame.
        var t = Tower(500);
        var parent = Scenes.Obj("BossBat", active: false);
        var boss = Child(parent, "boss").AddComponent<boss_bat_AI>();
        boss.parent_obj = parent;
        boss.gameObject.AddComponent<BoxCollider2D>();
        parent.SetActive(true);
        Engine.Frame();
        Assert.True(parent == null);
    }

    /// <summary>The final fight's trigger with everything it drives, as the tower's top holds it.</summary>
    static FinalFight FinalFightScene(Scenes.TowerScene t, float y)
    {
        var top = Scenes.Obj("TowerTop", active: false);
        top.transform.position = new Vector3(0, y, 0);
        var trigger = Child(top, "FinalFightTrigger");
        // The 12 by 1 box is the collider the hero at y reaches to start the fight.
        trigger.AddComponent<BoxCollider2D>().size = new Vector2(12, 1);
        var f = trigger.AddComponent<FinalFight>();
        (f.generatorM, f.generatorL, f.cameraScript, f.padScript, f.laserKS) = (t.monsters, t.rooms, t.camera, t.pad, t.laser);
        f.sideTouch = t.pad.touchPusher.GetComponent<TouchPusher>();
        f.ufoTransform = Child(top, "UFO").transform;
        // The UFO sits 140 above the trigger, so with y = 3400 it is at 3540, the height the
        // camera must pan to later.
        f.ufoTransform.position = new Vector3(0, y + 140, 0);
        SpawningPool.AddPrefab("23", BossBat());
        f.plantBat = Child(top, "plantBat", active: false);
        f.plantBat.AddComponent<plantBat>();
        f.plantDrone = Child(top, "plantDrone", active: false);
        f.plantDrone.AddComponent<plantDrone>().drone = Drone("droneFINALFIGHT");
        (f.leftGun, f.rightGun) = (Child(top, "leftGun", active: false), Child(top, "rightGun", active: false));
        // The old walls start enabled and the new ones disabled, so the asserts after the fight
        // starts can see the walls swap.
        BoxCollider2D Wall(string name, bool on) { var c = Part<BoxCollider2D>(top, name); c.enabled = on; return c; }
        (f.leftOld, f.leftNew, f.leftNew2) = (Wall("leftOld", true), Wall("leftNew", false), Wall("leftNew2", false));
        (f.rightOld, f.rightNew, f.rightNew2) = (Wall("rightOld", true), Wall("rightNew", false), Wall("rightNew2", false));
        var afterWin = Child(top, "AfterWin").AddComponent<AfterWinScript>();
        afterWin.enabled = false;
        (afterWin.heroRB, afterWin.heroTransform, afterWin.rope) = (t.hero.Body(), t.hero.transform, Child(top, "rope"));
        afterWin.YSNJerRB = Child(top, "YSNJer").AddComponent<Rigidbody2D>();
        // Kinematic, so this body takes no force while the fixed joint holds it.
        afterWin.YSNJerRB.isKinematic = true;
        afterWin.YSNJerFJ = afterWin.YSNJerRB.gameObject.AddComponent<FixedJoint2D>();
        f.afterWinScript = afterWin;
        f.timeBar = Child(top, "timeBar", active: false);
        f.timeBar.AddComponent<finalFightTimer>().slider = f.timeBar.AddComponent<Slider>();
        f.heightBar = Child(top, "heightBar");
        f.fakeSprites = Scenes.Sprites("cage", 4);
        f.fakeRenderer = Part<SpriteRenderer>(top, "cage");
        f.shardsTransform = Child(top, "shards").transform;
        (f.glassShards1, f.glassShards2) = (Part<ParticleSystem>(top, "shards1"), Part<ParticleSystem>(top, "shards2"));
        f.noteFinal = Engine.Prefab("finalNote");
        f.audioNote = top.AddComponent<AudioSource>();
        f.winNotesPanel = Child(top, "winNotes", active: false);
        f.textNote = Part<Text>(top, "noteText");
        f.finaFightAudio = top.AddComponent<AudioSource>();
        f.gameAudio = Child(top, "gameAudio");
        // Switching the top on here gives the trigger and its children their first messages with
        // all fields already set.
        top.SetActive(true);
        return f;
    }

    [Fact]
    public void J37_the_final_fight_runs_its_course_and_the_farewell_note_leads_up_to_the_credits()
    {
        // The language and character choice decide which note text the final assert expects.
        PlayerPrefs.SetString("isLanguage", "Russian");
        global_value.currentCharacter = 2;
        var t = Playing();
        var h = t.hero;
        var f = FinalFightScene(t, 3400);
        var cam = Camera.main;
        h.Hold(new Vector3(0, 3400, 0));
        cam.transform.position = new Vector3(0, 3400, -5);
        // One frame with the hero on the trigger starts the fight: the flag is set, rooms stop,
        // spawning is blocked and the walls change.
        Engine.Frame();
        Assert.True(global_value.isFinalFight);
        Assert.False(t.rooms.enabled);
        Assert.True(t.monsters.is_spawn_blocked);
        Assert.True(f.padScript.isFinalFightBegun);
        Assert.False(f.leftOld.enabled);
        Assert.True(f.rightNew2.enabled);

        h.transform.position = new Vector3(0, 3415, 0);
        h.Body().velocity = new Vector2(0, 5);
        Engine.Frame();
        // Expected size is (10.3 + camera rise / 15) × 1280 / 720; with the camera 15 above the
        // trigger that is 11.3 × 1.7778 ≈ 20.089, checked to 3 places.
        Assert.Equal((10.3f + (cam.transform.position.y - 3400) / 15) * 1280 / 720, cam.orthographicSize, 3);

        // The hero climbs past 87 above the trigger: the camera pans to the cage, to the UFO and back.
        h.Hold(new Vector3(0, 3488, 0));
        var camY = new List<float>();
        RunUntil(() => { camY.Add(cam.transform.position.y); return f.plantBat.activeSelf; }, 20);
        Assert.True(f.plantBat.activeSelf);
        // 3540 is the UFO height set in FinalFightScene, so this proves the pan reached the UFO.
        Assert.Contains(camY, y => System.Math.Abs(y - 3540) < 0.5f);
        Assert.False(f.heightBar.activeSelf);
        Assert.True(f.finaFightAudio.isPlaying);
        Assert.False(f.gameAudio.activeSelf);
        Assert.True(f.timeBar.activeSelf);
        var slider = f.timeBar.GetComponent<Slider>();
        Assert.False(t.camera.enabled);
        Assert.Equal(1.7f, h.Body().gravityScale);

        // A hundred seconds of fighting while the cage cracks in stages; the last jump, from a tap, is not held.
        var stages = new List<Sprite>();
        // free counts the frames in 99.3 seconds, and the loop allows 101 seconds' worth or stops
        // as soon as the time bar goes inactive.
        int free = (int)(99.3f / Engine.FrameTime);
        for (int i = 0; i < 101 / Engine.FrameTime && f.timeBar.activeSelf; i++)
        {
            if (i < free) h.Hold(new Vector3(0, 3488, 0));
            // On the free iteration the hero is not held, gravity is restored and a tap two units
            // below the hero replaces Engine.Frame for that step.
            if (i == free)
            {
                h.Body().gravityScale = 1.7f;
                TapAt(h.transform.position - new Vector3(0, 2, 0));
            }
            else Engine.Frame();
            // Collects each new cage sprite in the order it first appears; it must match
            // fakeSprites exactly, in order.
            if (f.fakeRenderer.sprite != null && !stages.Contains(f.fakeRenderer.sprite)) stages.Add(f.fakeRenderer.sprite);
            // Halfway, at 50 seconds, the timer slider must read near one half.
            if (i == (int)(50 / Engine.FrameTime)) Assert.InRange(slider.value, 0.45f, 0.53f);
        }
        Assert.Equal(f.fakeSprites, stages);
        Assert.False(f.timeBar.activeSelf);
        Assert.False(f.plantBat.activeSelf);
        Assert.True(f.leftGun.activeSelf);
        Assert.Equal(0f, f.glassShards1.emission.rate.constant);
        // At least one final-fight drone or boss bat must still be alive after the fight ends.
        Assert.True(Object.FindObjectsOfType<drone_AI_finalFight>().Length + Object.FindObjectsOfType<batAI_Boss>().Length > 0);

        float frozen = h.transform.position.y;
        RunUntil(() => f.winNotesPanel.activeSelf, 6);
        // The hero's height stays fixed from the end of the fight until the note panel shows.
        Assert.Equal(frozen, h.transform.position.y);
        Assert.True(f.audioNote.isPlaying);
        Assert.StartsWith("«Ири, сынок!", f.textNote.text);
        // The stub's Find only returns active objects, so this checks that no active note clone is
        // left.
        Assert.Null(GameObject.Find("finalNote(Clone)"));

        f.closeWINNote();
        Assert.False(f.winNotesPanel.activeSelf);
        RunUntil(() => f.afterWinScript.enabled, 4);
        Assert.Equal(frozen, h.transform.position.y);
        Engine.Run(2.5f);
        Assert.False(f.afterWinScript.rope.activeSelf);
        Assert.False(f.afterWinScript.YSNJerFJ.enabled);
        // LastMenu is cleared so RunUntil waits for a menu created after this point.
        Scenes.LastMenu = null;
        RunUntil(() => Scenes.LastMenu != null, 60);
        // The hero is destroyed by the time the credits panel shows; == null is the stub's
        // destroyed check.
        Assert.True(h == null);
        Assert.True(Scenes.LastMenu.creditsPanel.activeSelf);
    }

    [Fact]
    public void The_farewell_note_follows_the_hero_and_the_language()
    {
        var texts = new List<string>();
        // Each pair is a character number and a language setting, run in a freshly reset engine
        // with Scenes.Install.
        foreach (var (hero, language) in new[] { (1, "notRussian"), (3, "Russian"), (3, "") })
        {
            Engine.Reset();
            Scenes.Install();
            PlayerPrefs.SetString("isLanguage", language);
            global_value.currentCharacter = hero;
            var t = Tower();
            t.hero.Hold(new Vector3(0, 30, 0));
            var f = FinalFightScene(t, 3400);
            // Starts the note coroutine by name directly, skipping the fight, and gives it 3.1
            // seconds to set the text.
            f.StartCoroutine("notesLogic");
            Engine.Run(3.1f);
            texts.Add(f.textNote.text);
        }
        Assert.StartsWith("If you are reading this memo", texts[0]);
        Assert.StartsWith("«Вэг, не пугайся.", texts[1]);
        // Character 3 gets the English version of its note whenever the language is not "Russian".
        Assert.StartsWith("Vag, don't be scared.", texts[2]);
    }

    [Fact]
    public void J38_objects_and_renderers_switch_by_height_windows_and_planes_and_the_moon_follow_the_camera()
    {
        var camObj = Scenes.Obj("Main Camera", null, "MainCamera");
        camObj.AddComponent<Camera>();
        var cam = camObj.transform;
        var scenery = Scenes.Obj("Scenery", active: false);
        var e = scenery.AddComponent<gameObjectEnabler>();
        e.objects = Enumerable.Range(0, 6).Select(i => Scenes.Obj("window" + i)).ToArray();
        (e.enableY, e.disableY) = (new float[] { 0, 0, 0, 0, 0, 0 }, new float[] { 100, 0, 0, 0, 0, 9000 });
        e.renderers = new[] { Scenes.Add<SpriteRenderer>("glow", null) };
        (e.showY, e.hideY) = (new[] { 300f }, new[] { 400f });
        var bg = scenery.AddComponent<background3lvl>();
        bg.planesTransform = new[] { Scenes.Obj("plane").transform };
        bg.moveSpeeds = new[] { 0.5f };
        var moon = Scenes.Obj("Moon", cam).AddComponent<MoonMoving>();
        cam.position = new Vector3(0, 500, -5);
        scenery.SetActive(true);
        Engine.Frame();
        Assert.Equal(new[] { false, true, false, false, false, false }, e.objects.Select(o => o.activeSelf));
        // The plane's local y is −moveSpeed × (camera y − 1250); with the camera at 500 that is
        // −0.5 × (500 − 1250) = 375.
        Assert.Equal(-0.5f * (500 - 1250), bg.planesTransform[0].localPosition.y, 3);

        cam.position = new Vector3(0, 1300, -5);
        // Each camera move is followed by 1.1 seconds before the active pattern is checked.
        Engine.Run(1.1f);
        Assert.Equal(new[] { false, false, true, false, false, false }, e.objects.Select(o => o.activeSelf));
        Assert.True(e.renderers[0].enabled);
        cam.position = new Vector3(0, 2240, -5);
        Engine.Run(1.1f);
        Assert.Equal(new[] { false, false, false, true, true, false }, e.objects.Select(o => o.activeSelf));
        Assert.False(e.renderers[0].enabled);
        cam.position = new Vector3(0, 2800, -5);
        Engine.Run(1.1f);
        Assert.True(e.objects[5].activeSelf);

        cam.position = new Vector3(0, 2200, -5);
        Engine.Run(4.1f);
        // After 4.1 seconds at 2200, the moon must sit at local x 7 with its scale above 0.5.
        Assert.Equal(7f, moon.transform.localPosition.x);
        Assert.True(moon.transform.localScale.x > 0.5f);
    }

    [Fact]
    public void J38_clouds_fill_their_band_and_lightning_flashes_only_while_the_hero_is_in_it()
    {
        var hero = Scenes.Obj("Hero", null, "hero").transform;
        var clouds = Scenes.Obj("Clouds", active: false);
        var c = clouds.AddComponent<CloudLocationAI>();
        c.clouds = new[] { Engine.Prefab("cloud") };
        c.clouds[0].AddComponent<SpriteRenderer>();
        c.cloudOfObfuscation = Engine.Prefab("darkCloud");
        c.lightningScreenFlash = Scenes.Obj("Flash", active: false);
        (c.heroTransform, c.unDensity, c.audio) = (hero, 10, clouds.AddComponent<AudioSource>());
        hero.position = new Vector3(0, 2100, 0);
        clouds.SetActive(true);
        Engine.Frame();
        // With the hero at 2100, one frame moves the band to 2150 and fills it with 12 clouds.
        Assert.Equal(2150f, clouds.transform.position.y);
        Assert.Equal(12, clouds.transform.childCount);
        Engine.Run(2f);
        // With the hero still below the band, two seconds pass without thunder.
        Assert.False(c.audio.isPlaying);

        hero.position = new Vector3(0, 2160, 0);
        Engine.Frame();
        // At 2160, inside the band, the flash turns on at once, turns off within 0.2 s, and
        // thunder follows within 0.6 s.
        Assert.True(c.lightningScreenFlash.activeSelf);
        Engine.Run(0.2f);
        Assert.False(c.lightningScreenFlash.activeSelf);
        Engine.Run(0.6f);
        Assert.True(c.audio.isPlaying);

        hero.position = new Vector3(0, 2260, 0);
        Engine.Frame();
        // The stub's AudioSource plays until stopped, so it is stopped by hand here; the asserts
        // then prove that nothing restarts it while the hero is at 2260, above the band.
        c.audio.Stop();
        Engine.Run(8f);
        Assert.False(c.audio.isPlaying);
        Assert.False(c.lightningScreenFlash.activeSelf);
    }

    [Fact]
    public void J38_notes_fall_slowly_and_go_when_left_behind_first_sprites_play_once_the_trail_draws_on_top_and_the_timer_counts()
    {
        var heroObj = Scenes.Obj("Hero", null, "hero");
        heroObj.AddComponent<BoxCollider2D>();
        var notesObj = Scenes.Obj("FallingNotes");
        var body = notesObj.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        var detect = Scenes.Obj("NotesDetect", active: false);
        var fall = detect.AddComponent<ActivateNotesFall>();
        (fall.rigidbodyNotes, fall.notes, fall.NotesColliderDetect) = (body, notesObj, detect.AddComponent<BoxCollider2D>());
        detect.SetActive(true);
        Engine.Frame();
        // One frame sets the notes' gravity to 0.02 and disables the detector, so the fall is
        // triggered only once.
        Assert.Equal(0.02f, body.gravityScale);
        Assert.False(fall.NotesColliderDetect.enabled);
        heroObj.transform.position = new Vector3(0, 14, 0);
        Engine.Frame();
        Engine.Frame();
        // Two frames after the hero moves to y 14, the notes object is destroyed.
        Assert.True(notesObj == null);

        var shower = Scenes.Obj("Intro", active: false);
        shower.AddComponent<SpriteRenderer>();
        var first = shower.AddComponent<firstSpriteShow>();
        first.firstSprites = Scenes.Sprites("intro", 3);
        var trail = shower.AddComponent<sorting_layer>();
        trail.trail = shower.AddComponent<TrailRenderer>();
        var timer = shower.AddComponent<Timer>();
        shower.SetActive(true);
        Engine.Run(0.4f);
        // The intro shows no sprite at 0.4 s and the third one at 0.7 s.
        Assert.Null(shower.GetComponent<SpriteRenderer>().sprite);
        Engine.Run(0.3f);
        Assert.Same(first.firstSprites[2], shower.GetComponent<SpriteRenderer>().sprite);
        // The trail is drawn at order 15 on the Default layer.
        Assert.Equal(15, trail.trail.sortingOrder);
        Assert.Equal("Default", trail.trail.sortingLayerName);
        Engine.Run(2f);
        // After about 2.7 seconds of running in total, the timer's t reads 2.
        Assert.Equal(2, timer.t);
    }
}
