/*
 * Tests of the death menu, revives, the end-of-run reward, restarts, pausing and the gatekeeper
 * that sells the next level, all run inside the simulated engine. Each test builds a tower scene
 * through the Support helpers, then drives the menu's public methods or simulated input and
 * frames. The tests set up and check their state through PlayerPrefs (gold, unlockedlevel,
 * isLanguage) and the static global_value fields, which EngineTest resets before each test. The
 * build indices used are 0 for the menu scene and 2 for the tower.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Support;

public class DeathTests : EngineTest
{
    /// <summary>A run that reached a height, then the fall below the camera.</summary>
    static Scenes.TowerScene DieAfterReaching(float height, int gold = 0)
    {
        // English texts are asserted later, so the language is fixed before the scene is built.
        PlayerPrefs.SetString("isLanguage", "notRussian");
        PlayerPrefs.SetInt("gold", gold);
        var t = Playing();
        t.hero.Hold(new Vector3(0, 30, 0));
        t.pad.transform.position = new Vector3(0, height, 0);
        t.hero.Jump();
        // With the pad moved far below, nothing stops the fall after the jump.
        t.pad.transform.position = new Vector3(0, -100, 0);
        t.hero.Body().gravityScale = 1.7f;
        // Waits for timeScale 0, which is what the death menu sets, so the assertions run with the
        // menu already shown.
        RunUntil(() => Time.timeScale == 0);
        return t;
    }

    [Fact]
    public void J31_falling_below_the_camera_opens_the_death_menu_and_pays_the_reward()
    {
        // Starting at 100 gold lets the final balance show that the reward is added to the gold
        // already held.
        var t = DieAfterReaching(120, gold: 100);
        var menu = t.menu;
        Assert.True(menu.death_menu_items[0].activeSelf);
        Assert.True(AudioListener.pause);
        Assert.Equal("Distance bonus\nSpeed bonus\nCoins collected", menu.deathBill.text);
        Assert.Contains(menu.noteDeath.text, menu.replicsHeroENG);
        Assert.False(menu.okBtn.activeSelf);
        Assert.Equal("120", menu.costBuyout.text);

        // The speed bonus divides by the jump time, so the test first checks that the time is well
        // above zero.
        float time = global_value.jumpTime;
        Assert.True(time > 1);
        // Recomputes the speed bonus from height and time, for example 120 / 5.15 / 2 × 120 ≈ 1398
        // for a 2 s jump.
        int speed = System.Convert.ToInt32(120 / (515 / 100f) / time * 120);
        // The three lines follow the bill's order: distance 120, speed, and 0 coins because none
        // were collected.
        Assert.Equal($"120\n{speed}\n0", t.reward.txt_summ.text);
        Assert.Equal($"Total: {120 + speed}", t.reward.totalSumTXT.text);
        Assert.Equal(100 + 120 + speed, PlayerPrefs.GetInt("gold"));
        // Single also proves that the death is reported exactly once.
        var death = Engine.AnalyticsEvents.Single(e => e.name == "Death").data;
        Assert.Equal(new[] { "Level", "Jump time", "Traveled height", "Collected treasure", "Reward summary" }, death.Keys);
        Assert.Equal(120 + speed, death["Reward summary"]);
    }

    [Fact]
    public void The_reward_grows_by_band_of_the_level_and_ignores_speeds_out_of_range()
    {
        // The reward component goes on an inactive object, so each SetActive(true) in the loop
        // below makes it compute again from the current globals.
        var go = Scenes.Obj("DeathPanel", active: false);
        var reward = go.AddComponent<Gold_Reward>();
        (reward.txt_summ, reward.totalSumTXT) = (Scenes.Add<Text>("values", null), Scenes.Add<Text>("total", null));
        global_value.starting_position = 500;
        global_value.currentHeightlevel = 1;
        // A jump time this small puts the speed outside the accepted range, so the speed line must
        // read 0.
        global_value.jumpTime = 0.001f;
        var costs = new List<int>();
        foreach (float climbed in new[] { 150f, 300f, 500f, 700f })
        {
            // The climb is height minus starting_position, so 500 plus each value gives climbs of
            // 150, 300, 500 and 700.
            global_value.height = 500 + climbed;
            go.SetActive(true);
            go.SetActive(false);
            costs.Add(PlayerPrefs.GetInt("currentTraveledCostHeight"));
            global_value.jumpTime += 0.001f;
        }
        // The climb bands multiply by 1, 1.75, 2.5 and 3: 150, 525, 1250 and 2100.
        Assert.Equal(new[] { 150, (int)(300 * 1.75f), (int)(500 * 2.5f), 700 * 3 }, costs);
        // Only the second line, the speed bonus from the last pass, is checked.
        Assert.All(reward.txt_summ.text.Split('\n').Skip(1).Take(1), s => Assert.Equal("0", s));
    }

    [Fact]
    public void J32_short_of_gold_a_revive_says_what_is_missing_and_with_gold_it_charges_the_price_and_relaunches()
    {
        var t = DieAfterReaching(120);
        var menu = t.menu;
        // The gold is set after the death, so the reward already paid does not count: 50 against a
        // price of 120 leaves 70 missing.
        PlayerPrefs.SetInt("gold", 50);
        menu.buyoutBtnInput();
        Assert.True(menu.death_menu_items[1].activeSelf);
        Assert.Equal("You need 70 coins", menu.howManyDoNotHaveCoins.text);
        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
        // Time stays stopped while the shortage panel is open.
        Assert.Equal(0f, Time.timeScale);
        PlayerPrefs.SetString("isLanguage", "Russian");
        // With the language switched, the same shortfall is written in Russian.
        menu.buyoutBtnInput();
        Assert.Equal("Вам нужно 70 монет", menu.howManyDoNotHaveCoins.text);
        menu.inputOpenShopPanel();
        Assert.True(menu.buyCoinsPanel.activeSelf);
        // Closing the shop also closes the shortage panel underneath it.
        menu.CloseBUYCoinsPanel();
        Assert.False(menu.buyCoinsPanel.activeSelf);
        Assert.False(menu.death_menu_items[1].activeSelf);

        PlayerPrefs.SetInt("gold", 1000);
        menu.buyoutBtnInput();
        // The first revive costs 120, so 1000 drops to 880, and the coin counter on screen shows
        // the same value.
        Assert.Equal(880, PlayerPrefs.GetInt("gold"));
        Assert.Equal("880", t.coins.GetComponent<Text>().text);
        Assert.False(menu.death_menu_items[0].activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(15f, t.hero.Body().velocity.y);
        // The revive places the hero 1.5 units below the camera's lower edge, moving up at 15.
        Assert.Equal(Camera.main.transform.position.y - Camera.main.orthographicSize - 1.5f, t.hero.transform.position.y, 3);
        // For the next 1.1 s the hero weighs 1000 and the pad collider is off; then the mass
        // returns to 1.
        Assert.Equal(1000f, t.hero.Body().mass);
        Assert.False(t.pad.GetComponent<Collider2D>().enabled);
        Engine.Run(1.1f);
        Assert.Equal(1f, t.hero.Body().mass);
    }

    [Fact]
    public void The_revive_price_grows_by_1_2_a_revive_is_2500_in_the_final_fight_and_a_run_from_the_menu_charges_the_height_price()
    {
        // The large balance pays for every revive in the loop.
        var t = DieAfterReaching(120, gold: 100000);
        var menu = t.menu;
        var prices = new List<string>();
        for (int i = 0; i < 5; i++)
        {
            prices.Add(menu.costBuyout.text);
            menu.buyoutBtnInput();
            menu.show_death_menu();
        }
        // The values match 120 × 1.2^n with the fraction dropped (120 × 1.2³ = 207.36 → 207);
        // truncating at each step would give 206 instead.
        Assert.Equal(new[] { "120", "144", "172", "207", "248" }, prices);

        global_value.isFinalFight = true;
        // In the final fight the price is a flat 2500, whatever the revive count.
        menu.show_death_menu();
        Assert.Equal("2500", menu.costBuyout.text);
        int gold = PlayerPrefs.GetInt("gold");
        menu.buyoutBtnInput();
        Assert.Equal(gold - 2500, PlayerPrefs.GetInt("gold"));

        // A new run started from the menu puts the price back to 120, so the count of revives does
        // not carry over between runs.
        menu.goToMenu();
        Engine.Frame();
        Scenes.LastMenu.play_pressed(0);
        RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2);
        Scenes.LastTower.menu.show_death_menu();
        Assert.Equal("120", Scenes.LastTower.menu.costBuyout.text);
    }

    [Fact]
    public void J33_restart_starts_from_the_highest_paid_level_start_and_leaving_goes_to_the_menu_or_the_hero_panel()
    {
        var t = Tower();
        // With three paid levels and a height of 1300, a restart starts from 1250, the highest
        // start at or below the height.
        PlayerPrefs.SetInt("unlockedlevel", 3);
        global_value.height = 1300;
        t.menu.restart__game();
        Engine.Frame();
        Assert.Equal(1250f, global_value.starting_position);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

        // Both exits load the menu scene, and only the hero button sets openUpHeroPanel.
        Scenes.LastTower.menu.goToUpHeroBtn();
        Engine.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(global_value.openUpHeroPanel);

        // Loads the tower again so that the plain menu exit can be checked from a fresh scene.
        SceneManager.LoadScene(2);
        Engine.Frame();
        Scenes.LastTower.menu.goToMenu();
        Engine.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(global_value.openUpHeroPanel);
    }

    [Fact]
    public void Restart_heights_follow_the_paid_levels()
    {
        var t = Tower();
        // Each restart returns the start it picked; resetting starting_position first keeps one
        // result from leaking into the next.
        float Restart(int unlocked, float height)
        {
            PlayerPrefs.SetInt("unlockedlevel", unlocked);
            global_value.starting_position = 0;
            global_value.height = height;
            t.menu.restart__game();
            return global_value.starting_position;
        }
        Assert.Equal(0f, Restart(0, 600));
        // A height exactly at 500 already counts for the level starting there.
        Assert.Equal(500f, Restart(2, 499 + 1));
        Assert.Equal(500f, Restart(2, 1300));
        // With only level 3 paid, a height of 2300 still restarts at 1250, not 2250.
        Assert.Equal(1250f, Restart(3, 2300));
        Assert.Equal(2250f, Restart(4, 2300));
        // Below the first start, 0 is used even with every level paid.
        Assert.Equal(0f, Restart(4, 498));
    }

    [Fact]
    public void J33_closing_the_game_shows_the_voluntary_exit_panel()
    {
        var t = Tower();
        // Closing the game reuses the death panel with its own sprite, offering only OK: no
        // revive, no restart, no note and no price.
        t.menu.close_game();
        var panel = t.menu.death_menu_items[0];
        Assert.True(panel.activeSelf);
        Assert.Same(t.menu.VoluntarilyExit, panel.GetComponent<Image>().sprite);
        Assert.True(t.menu.okBtn.activeSelf);
        Assert.False(t.menu.buyoutBtn.activeSelf);
        Assert.False(t.menu.restartBtn.activeSelf);
        Assert.False(t.menu.noteDeath.enabled);
        Assert.False(t.menu.costBuyout.enabled);
    }

    [Fact]
    public void J34_escape_pauses_time_and_sound_and_continue_ramps_time_back_in_five_steps()
    {
        var t = Tower();
        t.hero.Hold(new Vector3(0, 30, 0));
        var pause = t.menu.menu_items[0];
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.True(pause.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);

        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.False(pause.activeSelf);
        // Records the time scale only when it changes, so the list holds each ramp step once.
        var scales = new List<float> { Time.timeScale };
        for (int i = 0; i < 100; i++)
        {
            Engine.Frame();
            if (Time.timeScale != scales.Last()) scales.Add(Time.timeScale);
        }
        // Rounding to two places removes float noise from the steps.
        Assert.Equal(new[] { 0.1f, 0.2f, 0.3f, 0.4f, 1f }, scales.Select(s => (float)System.Math.Round(s, 2)));
    }

    [Fact]
    public void J34_the_app_pausing_opens_the_menu_and_escape_on_the_death_menu_leaves()
    {
        var t = Playing();
        // A tap below the hero draws a pad, so the run is under way when the app pauses.
        TapAt(t.hero.transform.position - new Vector3(0, 3, 0));
        Engine.Run(0.5f);
        // Going to the background opens the pause menu and stops time, as Escape does.
        Engine.ApplicationPause(true);
        Assert.True(t.menu.menu_items[0].activeSelf);
        Assert.Equal(0f, Time.timeScale);
        t.menu.continue_game();

        // Escape on the death menu leaves for the menu scene and sets time back to 1.
        t.menu.show_death_menu();
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J35_the_gatekeeper_offers_a_pass_and_paying_unlocks_the_next_level_moves_the_gate_and_lifts_the_cradle()
    {
        PlayerPrefs.SetString("isLanguage", "notRussian");
        PlayerPrefs.SetInt("gold", 1500);
        var t = Tower();
        var menu = t.menu;
        // The gate and the cradle both start at height 500, the start of the next level.
        var gate = GameObject.Find("pendalf").transform;
        Assert.Equal(500f, gate.position.y, 3);
        Assert.Equal(500f, menu.cradle.position.y);
        t.hero.Hold(new Vector3(0, 498.5f, 0));
        // Holding the hero just below the gate for 1.1 s opens the gatekeeper's offer.
        Engine.Run(1.1f);
        Assert.True(menu.win_menu_items[0].activeSelf);
        Assert.Contains("you pay me a 1000 coins", menu.notePendalf.text);
        // Refusal is locked at first and becomes possible within another 2.5 s.
        Assert.False(menu.refuseBTN.interactable);
        Engine.Run(2.5f);
        Assert.True(menu.refuseBTN.interactable);

        // Paying takes 1000 from 1500, unlocks level 2 and moves the gate to 1250 under the object
        // named "250".
        menu.PayClick();
        Assert.Equal(500, PlayerPrefs.GetInt("gold"));
        Assert.Equal(2, PlayerPrefs.GetInt("unlockedlevel"));
        Assert.Equal(1, global_value.currentHeightlevel);
        Assert.False(menu.win_menu_items[0].activeSelf);
        Assert.Equal("250", gate.parent.name);
        Assert.Equal(1250f, gate.position.y, 3);
        Assert.Single(Engine.AnalyticsEvents, e => e.name == "Players who open 2 level");
        Engine.Run(0.5f);
        // The cradle rises gradually: about 6 units after 0.5 s, and at 1250 after 2 s in all.
        Assert.InRange(menu.cradle.position.y, 505f, 507f);
        Engine.Run(1.5f);
        Assert.Equal(1250f, menu.cradle.position.y);

        // The next pass costs 2500, so 500 gold is 2000 short and the level is not unlocked.
        menu.PayClick();
        Assert.True(menu.buyoutPanelLVLnext.activeSelf);
        Assert.Equal("You need 2000 coins", menu.coinsNeenBuyLEvelNext.text);
        Assert.Equal(2, PlayerPrefs.GetInt("unlockedlevel"));
        menu.closeBuyCoinsPanelLVLNEXT();
        Assert.False(menu.buyoutPanelLVLnext.activeSelf);
    }

    [Fact]
    public void Levels_unlock_in_the_order_0_2_3_4_and_the_last_gate_is_out_of_reach()
    {
        PlayerPrefs.SetInt("gold", 100000);
        var t = Tower();
        var order = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            // Each payment unlocks the next level, with no level 1 between 0 and 2.
            t.menu.PayClick();
            order.Add(PlayerPrefs.GetInt("unlockedlevel"));
        }
        Assert.Equal(new[] { 2, 3, 4 }, order);
        Assert.Equal(5000f, GameObject.Find("pendalf").transform.position.y);
        // The three passes cost 1000, 2500 and 5000.
        Assert.Equal(100000 - 1000 - 2500 - 5000, PlayerPrefs.GetInt("gold"));
    }

    [Fact]
    public void Refusing_the_gate_opens_it_but_takes_the_next_revive()
    {
        PlayerPrefs.SetString("isLanguage", "notRussian");
        var t = Tower();
        t.menu.show_win_menu();
        // Refusing disables the collider of the object named "100" instead of charging gold.
        t.menu.RefusePayClick();
        Assert.False(t.menu.win_menu_items[0].activeSelf);
        Assert.False(GameObject.Find("100").GetComponent<BoxCollider2D>().enabled);
        // The first death after a refusal offers no revive.
        t.menu.show_death_menu();
        Assert.Equal("not available", t.menu.costBuyout.text);
        Assert.False(t.menu.buyoutBtn.activeSelf);
        // Only that one revive is lost; the next death menu shows a price again.
        t.menu.show_death_menu();
        Assert.NotEqual("not available", t.menu.costBuyout.text);
    }

    [Fact]
    public void J35_section_monsters_block_the_gate_and_leave_after_payment()
    {
        PlayerPrefs.SetInt("gold", 100000);
        var t = Tower();
        // The section block stays inactive until its fields are set, so its start-up code sees a
        // complete setup.
        var block = Scenes.Obj("SectionBlock", active: false);
        block.AddComponent<BoxCollider2D>().size = new Vector2(12, 2);
        var s = block.AddComponent<spawnBlockMonsters>();
        s.gameScript = t.menu;
        s.monsters = Enumerable.Range(0, 3).Select(i => Scenes.Obj("blockMonster" + i, active: false)).ToArray();
        s.monstersTransform = s.monsters.Select(m => m.transform).ToArray();
        s.positionMonsters = Scenes.Obj("monsterSpot").transform;
        s.wormDestroyColliders = new Collider2D[] { Scenes.Add<BoxCollider2D>("wormKill0", null), Scenes.Add<BoxCollider2D>("wormKill1", null) };
        foreach (var c in s.wormDestroyColliders) c.enabled = false;
        // The block's 12 × 2 area at 480 covers the hero's spot in the next lines.
        block.transform.position = new Vector3(0, 480, 0);
        block.SetActive(true);
        t.hero.Hold(new Vector3(0, 480, 0));
        Engine.Frame();
        Assert.True(s.monsters[0].activeSelf);
        // Entering the block brings the monsters and puts their spot at 500, the gate's height.
        Assert.Equal(500f, s.positionMonsters.position.y);

        // After payment the worm colliders are enabled, but the monsters stay in place.
        t.menu.PayClick();
        Engine.Frame();
        Assert.All(s.wormDestroyColliders, c => Assert.True(c.enabled));
        Assert.True(s.monsters[0].activeSelf);
        // The monsters leave once the hero is above the gate's new height of 1250.
        t.hero.transform.position = new Vector3(0, 1271, 0);
        Engine.Frame();
        Assert.False(s.monsters[0].activeSelf);
    }
}
