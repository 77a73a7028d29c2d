/*
 * Drives the main menu scene and its helper components through the test engine, then checks their
 * effects on PlayerPrefs, global_value and UI state. Most tests build the menu with Scenes.Menu
 * and advance frames with Engine.Frame so that start-up code runs. They then call the menu's
 * public handlers as buttons would and read saved keys such as gold, isLanguage, unlockedlevel and
 * the per-hero stat floats. MenuWithHero is the shared setup for the upgrade tests: it seeds gold
 * before the menu starts and replays the calls a hero button makes. Components other than the menu
 * are built on inactive objects, wired, then activated, so their start-up code sees the fields
 * already set.
 */
using System;
using System.Linq;
using Light2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// Reads the fill of one stat triangle: the panel's child at the given index holds an Image in
    /// its own first child. The tests read triangles from index 1 on.
    /// </summary>
    static float Fill(GameObject panel, int child) => panel.transform.GetChild(child).GetChild(0).GetComponent<Image>().fillAmount;

    /// <summary>
    /// Seeds gold before the menu's start-up can read it and lets one frame pass. It then replays
    /// what a hero button does: set the hero number (One is 1, Two is 2, any other name is 3), mark
    /// the hero by name and run that hero's select handler. One more frame lets the stat panels be
    /// built.
    /// </summary>
    static Menu_Script MenuWithHero(string hero, int gold)
    {
        PlayerPrefs.SetInt("gold", gold);
        var m = Scenes.Menu();
        Engine.Frame();
        m.currentCharacter(hero == "One" ? 1 : hero == "Two" ? 2 : 3);
        m.isHeroSelect(hero);
        if (hero == "One") m.HeroOneSelect(); else if (hero == "Two") m.HeroTwoSelect(); else m.HeroThreeSelect();
        Engine.Frame();
        return m;
    }

    [Fact]
    public void J1_first_launch_takes_the_system_language_later_launches_restore_it_and_the_toggle_switches_it()
    {
        // With no saved isLanguage, the first menu start copies the system language. Russian turns
        // the toggle on, shows the RU label at full alpha and dims the ENG label to 113/255.
        Engine.SetSystemLanguage(SystemLanguage.Russian);
        var m = Scenes.Menu();
        Assert.Equal("Russian", PlayerPrefs.GetString("isLanguage"));
        Assert.True(m.switchTogle.isOn);
        Assert.Equal(1f, m.RUtxt.color.a);
        Assert.Equal(113f / 255f, m.ENGtxt.color.a, 4);

        // Reloading scene 0 with the system language now English shows that the saved choice wins
        // over the system on later starts. Scenes.LastMenu gives the menu instance of the reloaded
        // scene.
        Engine.SetSystemLanguage(SystemLanguage.English);
        SceneManager.LoadScene(0);
        Engine.Frame();
        m = Scenes.LastMenu;
        Assert.True(m.switchTogle.isOn);
        Assert.Equal("Russian", PlayerPrefs.GetString("isLanguage"));

        // Setting the toggle's value and then calling switchLanguage mimics a user tap. The
        // handler reads isOn, saves notRussian and swaps the label alphas.
        m.switchTogle.isOn = false;
        m.switchLanguage();
        Assert.Equal("notRussian", PlayerPrefs.GetString("isLanguage"));
        Assert.Equal(1f, m.ENGtxt.color.a);
        Assert.Equal(113f / 255f, m.RUtxt.color.a, 4);
    }

    [Fact]
    public void J1_any_system_language_but_Russian_gives_English()
    {
        // German stands for every non-Russian language: the saved key becomes notRussian and the
        // toggle stays off.
        Engine.SetSystemLanguage(SystemLanguage.German);
        var m = Scenes.Menu();
        Assert.Equal("notRussian", PlayerPrefs.GetString("isLanguage"));
        Assert.False(m.switchTogle.isOn);
    }

    [Fact]
    public void J2_choosing_a_hero_shows_its_sprite_triangles_saved_points_and_prices_and_back_clears_them()
    {
        // Four thirds of a triangle are saved for hero two: 4 × 0.33 = 1.32. So the first triangle
        // fills to 0.99, the second to 0.33, and one full triangle raises the strength price from
        // 50 to 100.
        PlayerPrefs.SetFloat("StrHeroTwo", 0.33f + 0.33f + 0.33f + 0.33f);
        var m = MenuWithHero("Two", 0);

        Assert.Same(m.iri, m.CharacterSprite.sprite);
        Assert.Equal(2, global_value.currentCharacter);
        Assert.Equal(1.32f, global_value.strength, 3);
        // Each panel holds one triangle per point slot plus two more children: hero two has 4
        // strength, 5 agility and 3 intellect slots.
        Assert.Equal(4 + 2, m.panelStrength.transform.childCount);
        Assert.Equal(5 + 2, m.panelAgility.transform.childCount);
        Assert.Equal(3 + 2, m.panelIntellect.transform.childCount);
        Assert.Equal(0.99f, Fill(m.panelStrength, 1));
        Assert.Equal(0.33f, Fill(m.panelStrength, 2), 3);
        Assert.Equal("100", m.priceStrength.text);
        Assert.Equal("50", m.priceAgility.text);

        // Back tears the triangles down, leaving every panel with no children after a frame.
        m.backButtonPressed();
        Engine.Frame();
        Assert.Equal(0, m.panelStrength.transform.childCount);
        Assert.Equal(0, m.panelIntellect.transform.childCount);
    }

    [Fact]
    public void J3_an_upgrade_fills_a_third_of_a_triangle_saves_the_point_and_charges_the_price()
    {
        // 120 gold pays the 50 price of the first point and leaves 70. The point is saved as 0.33
        // in StrHeroOne and mirrored in global_value.strength.
        var m = MenuWithHero("One", 120);
        m.pressedUpStr();
        Engine.Frame();
        Assert.Equal(0.33f, Fill(m.panelStrength, 1), 3);
        Assert.Equal(0.33f, PlayerPrefs.GetFloat("StrHeroOne"), 3);
        Assert.Equal(70, PlayerPrefs.GetInt("gold"));
        Assert.Equal(0.33f, global_value.strength, 3);
        // The coins label is read only after one more frame, which gives the menu time to show the
        // new 70.
        Engine.Frame();
        Assert.Equal("70", m.coins1.text);
        Assert.False(m.mBox.activeSelf);
    }

    [Fact]
    public void J3_short_of_gold_a_box_tells_the_missing_coins_in_the_language()
    {
        // With 20 gold against a price of 50, the purchase is refused and the box reports the 30
        // missing. Nothing is saved or charged.
        var m = MenuWithHero("One", 20);
        m.pressedUpAgl();
        Engine.Frame();
        Assert.True(m.mBox.activeSelf);
        Assert.Equal("You need 30 coins", m.text.text);
        Assert.Equal(0f, PlayerPrefs.GetFloat("AglHeroOne"));
        Assert.Equal(20, PlayerPrefs.GetInt("gold"));

        // After a switch to Russian, a refusal on another stat shows the same shortfall in
        // Russian, so the message follows the current language.
        m.switchTogle.isOn = true;
        m.switchLanguage();
        m.pressedUpInt();
        Engine.Frame();
        Assert.Equal("Вам нужно 30 монет", m.text.text);
    }

    [Fact]
    public void Prices_rise_by_50_per_full_triangle_and_a_full_panel_shows_max()
    {
        // 10000 gold covers every upgrade, so each press charges the current price. Hero three's
        // strength is full after nine presses: three thirds per triangle at 50, then 100, then
        // 150. The tenth press charges nothing.
        var m = MenuWithHero("Three", 10000);
        int[] charged = new int[10];
        for (int i = 0; i < 10; i++)
        {
            int before = PlayerPrefs.GetInt("gold");
            m.pressedUpStr();
            Engine.Frame();
            charged[i] = before - PlayerPrefs.GetInt("gold");
        }
        Assert.Equal(new[] { 50, 50, 50, 100, 100, 100, 150, 150, 150, 0 }, charged);
        Assert.Equal("max", m.priceStrength.text);
        // A full stat disables its upgrade button and shows max, while the other stats keep their
        // own starting price.
        Assert.False(m.btnUpHeroS.enabled);
        Assert.Equal("50", m.priceAgility.text);

        // Back re-enables the upgrade button for the next hero.
        m.backButtonPressed();
        Assert.True(m.btnUpHeroS.enabled);
    }

    [Fact]
    public void J4_play_sets_the_start_height_and_level_and_loads_scene_3()
    {
        var m = Scenes.Menu();
        Engine.Frame();
        // play_pressed(1) stores the tower start height and height level for level 1; after a
        // frame, scene 3 is active.
        m.play_pressed(1);
        Engine.Frame();
        Assert.Equal(500f, global_value.starting_position);
        Assert.Equal(1, global_value.currentHeightlevel);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Level_buttons_open_by_unlocked_level()
    {
        // Each pass rebuilds the menu with a different unlockedlevel, where open = max(0, unlocked
        // - 1). For 3, buttons 0 and 1 are enabled and locks show from index 2 on. Both 0 and 1
        // leave every button closed.
        for (int unlocked = 0; unlocked <= 4; unlocked++)
        {
            PlayerPrefs.SetInt("unlockedlevel", unlocked);
            var m = Scenes.Menu();
            Engine.Frame();
            int open = Math.Max(0, unlocked - 1);
            Assert.Equal(Enumerable.Range(0, 4).Select(i => i < open).ToArray(), m.levelButtons.Select(b => b.enabled).ToArray());
            Assert.Equal(Enumerable.Range(0, 4).Select(i => i >= open).ToArray(), m.levelLocks.Select(l => l.activeSelf).ToArray());
        }
    }

    [Fact]
    public void J5_reset_wipes_saved_data_relocks_levels_and_gives_10000_gold()
    {
        // Saved progress is seeded first so the reset has something to wipe; with unlockedlevel 4,
        // the third level button starts open.
        PlayerPrefs.SetInt("unlockedlevel", 4);
        PlayerPrefs.SetFloat("StrHeroOne", 0.66f);
        var m = Scenes.Menu();
        Engine.Frame();
        Assert.True(m.levelButtons[2].enabled);

        // resetValue clears the saved keys, including the language, which then reads back as an
        // empty string. It also sets gold to 10000 and relocks all four level buttons without a
        // scene reload.
        m.resetValue();
        Assert.Equal(10000, PlayerPrefs.GetInt("gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("unlockedlevel"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("StrHeroOne"));
        Assert.Equal("", PlayerPrefs.GetString("isLanguage"));
        Assert.All(m.levelButtons, b => Assert.False(b.enabled));
        Assert.All(m.levelLocks, l => Assert.True(l.activeSelf));
    }

    [Fact]
    public void J6_with_cheat_gold_play_is_blocked_and_the_horoscope_shows_today()
    {
        // 987654 gold blocks play and shows the horoscope, while 987653 in the next test leaves
        // play open, so the line lies between those two amounts.
        PlayerPrefs.SetInt("gold", 987654);
        var m = Scenes.Menu();
        Engine.Frame();
        Assert.False(m.blockPlayBtn.enabled);
        Assert.True(m.cheatImg.activeSelf);
        // The text begins with today's date in the current culture's short date format, so the
        // check holds on any day and in any locale.
        Assert.StartsWith("Pirates' horoscope, " + DateTime.Today.ToString("d"), m.blockText.text);
        Assert.True(m.blockText.enabled);
    }

    [Fact]
    public void J6_below_the_cheat_line_play_stays_open_and_the_text_hides()
    {
        PlayerPrefs.SetInt("gold", 987653);
        var m = Scenes.Menu();
        Engine.Frame();
        Assert.True(m.blockPlayBtn.enabled);
        Assert.False(m.cheatImg.activeSelf);
        Assert.False(m.blockText.enabled);
    }

    [Fact]
    public void J7_back_from_a_run_to_the_hero_panel_selects_the_stored_hero_again()
    {
        PlayerPrefs.SetFloat("IntHeroThree", 0.33f);
        // Coming back from a run with openUpHeroPanel set makes the menu's start-up select the
        // stored hero without a tap. Hero 3 gets the weg sprite, its name is saved as Three, and
        // its saved intellect fills the first triangle.
        global_value.openUpHeroPanel = true;
        global_value.currentCharacter = 3;
        var m = Scenes.Menu();
        Engine.Frame();
        Assert.Same(m.weg, m.CharacterSprite.sprite);
        Assert.Equal("Three", PlayerPrefs.GetString("isHeroChoiseNumber"));
        Assert.Equal(0.33f, global_value.intelect, 3);
        Assert.Equal(0.33f, Fill(m.panelIntellect, 1), 3);
    }

    [Fact]
    public void J8_the_menu_music_toggle_pauses_or_resumes_sound_and_is_saved_and_a_tap_clicks()
    {
        // isMusic 1 means sound on: the controller's start-up turns the toggle on and starts the
        // menu soundtrack.
        PlayerPrefs.SetInt("isMusic", 1);
        // The object stays inactive until every field is wired, so Awake and OnEnable run on
        // SetActive(true) with the references in place.
        var go = Scenes.Obj("Audio", active: false);
        var audio = go.AddComponent<AudioControllerInMenu>();
        go.AddComponent<AudioSource>();
        audio.tg = Scenes.Add<Toggle>("MusicToggle", null);
        audio.soudtrackInMenu = go.GetComponent<AudioSource>();
        audio.menuClick = Scenes.Add<AudioSource>("Click", null);
        go.SetActive(true);
        Engine.Frame();
        Assert.True(audio.tg.isOn);
        Assert.True(go.GetComponent<AudioSource>().isPlaying);
        Assert.False(AudioListener.pause);

        // A tap anywhere on screen plays the click source.
        Engine.Tap(new Vector2(100, 100));
        Engine.Frame();
        Assert.True(audio.menuClick.isPlaying);

        // Turning the toggle off pauses AudioListener globally and saves isMusic 0 within one
        // frame.
        audio.tg.isOn = false;
        Engine.Frame();
        Assert.True(AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("isMusic"));
    }

    [Fact]
    public void J8_in_the_tower_one_of_six_tracks_loops_and_the_saved_setting_applies()
    {
        // With music saved off, the in-game controller still starts one looping track out of the
        // six, but AudioListener stays paused.
        PlayerPrefs.SetInt("isMusic", 0);
        var go = Scenes.Obj("GameAudio", active: false);
        var audio = go.AddComponent<AudioControllerInGame>();
        audio.soundsTrack = Enumerable.Range(0, 6).Select(_ => go.AddComponent<AudioSource>()).ToArray();
        go.SetActive(true);
        Engine.Frame();
        var playing = audio.soundsTrack.Where(t => t.isPlaying).ToList();
        Assert.Single(playing);
        Assert.True(playing[0].loop);
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void J9_the_quality_toggle_switches_the_obstacle_generators_and_the_tower_camera_follows_it()
    {
        // quality 1 turns the toggle on at start-up, enables LightObstacleGenerator on each
        // obstacle prefab and sets global_value.highQuality.
        PlayerPrefs.SetInt("quality", 1);
        var go = Scenes.Obj("Options", active: false);
        var options = go.AddComponent<optionsScript>();
        options.toggle = Scenes.Add<Toggle>("QualityToggle", null);
        options.prefabs = new[] { Engine.Prefab("obstacleA"), Engine.Prefab("obstacleB") };
        foreach (var p in options.prefabs) p.AddComponent<LightObstacleGenerator>().enabled = false;
        go.SetActive(true);
        Engine.Frame();
        Assert.True(options.toggle.isOn);
        Assert.All(options.prefabs, p => Assert.True(p.GetComponent<LightObstacleGenerator>().enabled));
        Assert.True(global_value.highQuality);

        // Scenes.Tower builds a tower whose camera follows the quality flag. High quality gives
        // point20 as the hero light material, a light pixel size of 0.1 and 2 extra light camera
        // size.
        var tower = Scenes.Tower();
        Assert.Same(tower.camera.point20, tower.camera.heroLight.Material);
        Assert.Equal(0.1f, tower.camera.lightSystem.LightPixelSize);
        Assert.Equal(2f, tower.camera.lightSystem.LightCameraSizeAdd);

        // Switching the toggle off and calling qualityHeight disables the generators and saves
        // quality 0. A tower built afterwards uses ignore, 0.5 and 1 instead.
        options.toggle.isOn = false;
        options.qualityHeight();
        Assert.All(options.prefabs, p => Assert.False(p.GetComponent<LightObstacleGenerator>().enabled));
        Assert.Equal(0, PlayerPrefs.GetInt("quality"));
        tower = Scenes.Tower();
        Assert.Same(tower.camera.ignore, tower.camera.heroLight.Material);
        Assert.Equal(0.5f, tower.camera.lightSystem.LightPixelSize);
        Assert.Equal(1f, tower.camera.lightSystem.LightCameraSizeAdd);
    }

    [Fact]
    public void J10_stat_bars_show_saved_points_of_each_hero()
    {
        // Saved floats map onto slider values from 0 to 1: 16.83 fills a bar, 8.415 (half of it)
        // gives 0.5, and unset stats give 0.
        PlayerPrefs.SetFloat("StrHeroOne", 8.415f);
        PlayerPrefs.SetFloat("IntHeroThree", 16.83f);
        var bars = Scenes.Obj("Bars").AddComponent<bars_script>();
        Slider[] Bars(string n) => Enumerable.Range(0, 3).Select(i => Scenes.Add<Slider>(n + i, null)).ToArray();
        (bars.barsHeroOne, bars.barsHeroTwo, bars.barsHeroThree) = (Bars("one"), Bars("two"), Bars("three"));
        // Hero two has no saved values; its bar is preset to 0.7 and is expected to be unchanged
        // after getValue.
        bars.barsHeroTwo[0].value = 0.7f;
        bars.getValue();
        Assert.Equal(0.5f, bars.barsHeroOne[0].value, 3);
        Assert.Equal(0f, bars.barsHeroOne[1].value);
        Assert.Equal(0.7f, bars.barsHeroTwo[0].value);
        Assert.Equal(1f, bars.barsHeroThree[2].value, 3);
    }

    [Fact]
    public void J11_after_the_final_win_the_menu_opens_the_credits()
    {
        var go = Scenes.Obj("AfterWin", active: false);
        // The object stays inactive, so only gotoCreditsPanel runs. It loads scene 0, the menu
        // there opens its credits panel, and isOpenCreditsPanel reads false afterwards.
        go.AddComponent<AfterWinScript>().gotoCreditsPanel();
        Engine.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Scenes.LastMenu.creditsPanel.activeSelf);
        Assert.False(global_value.isOpenCreditsPanel);
    }

    [Fact]
    public void J12_preload_and_loading_lead_to_the_tower_with_time_running()
    {
        // Time is frozen before scene 3 loads. After 0.2 seconds the active scene is 2, time runs
        // at 1 and a Hero object exists, so the load path must restore timeScale by itself.
        Time.timeScale = 0;
        SceneManager.LoadScene(3);
        Engine.Run(0.2f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("Hero"));
    }
}
