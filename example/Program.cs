// The start: plays the menu and one run up the tower on the engine stand-in, printing what the
// game shows and saves at each step.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Engine.Reset();
        Engine.SetSystemLanguage(SystemLanguage.English);
        Scenes.Install();

        // 1. The menu, first launch, with a saved purse of 60 coins.
        PlayerPrefs.SetInt("gold", 60);
        var menu = Scenes.Menu();
        Engine.Frame();
        Console.WriteLine($"menu: language {PlayerPrefs.GetString("isLanguage")}, toggle {(menu.switchTogle.isOn ? "RU" : "EN")}, gold {menu.coins1.text}");

        menu.currentCharacter(1);
        menu.isHeroSelect("One");
        menu.HeroOneSelect();
        Engine.Frame();
        Console.WriteLine($"hero 1: {menu.panelStrength.transform.childCount - 2} strength triangles, price {menu.priceStrength.text}");

        menu.pressedUpStr();
        Engine.Frame();
        Console.WriteLine($"strength upgrade: points {PlayerPrefs.GetFloat("StrHeroOne"):F2}, gold {PlayerPrefs.GetInt("gold")}");
        menu.pressedUpStr();
        Engine.Frame();
        Console.WriteLine($"one upgrade too many: \"{menu.text.text}\", gold {PlayerPrefs.GetInt("gold")}");

        // 2. Play level 0: scene 3, then 1, then the tower (2).
        menu.play_pressed(0);
        for (int i = 0; i < 10 && SceneManager.GetActiveScene().buildIndex != 2; i++) Engine.Frame();
        var tower = Scenes.LastTower;
        Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}: start height {global_value.starting_position}, level {global_value.currentHeightlevel}");
        Engine.Frame();
        var canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        Console.WriteLine($"hero drops in at {tower.hero.transform.position.y:F1}, HUD shown: {canvas.enabled}");

        // 3. The hero lands on the floor and the HUD shows; the jump button gives the first jump.
        var hero = tower.hero.transform;
        var body = hero.GetComponent<Rigidbody2D>();
        for (int i = 0; i < 200 && !canvas.enabled; i++) Engine.Frame();
        Console.WriteLine($"hero lands at {hero.position.y:F2}, HUD shown: {canvas.enabled}, pad on: {tower.pad.gameObject.activeSelf}");
        tower.hero.JumpFromButton();
        for (int i = 0; i < 100 && body.velocity.y > 0; i++) Engine.Frame();
        Console.WriteLine($"jump button: hero up to {hero.position.y:F1}, pad on: {tower.pad.gameObject.activeSelf}");

        // 4. Tap under the hero as it falls; the hero bounces off the pad and climbs.
        for (int tap = 1; tap <= 8; tap++)
        {
            // Falling fast, the pad goes further below; near the top of a jump, just under the feet.
            float below = body.velocity.y < -5 ? 3f : 1.5f;
            // The pad goes where the hero will be as it comes down, inside the tap band of x -5..5.
            float x = Math.Clamp(hero.position.x + body.velocity.x * 0.35f, -4.5f, 4.5f);
            Engine.Tap(Camera.main.WorldToScreenPoint(new Vector3(x, hero.position.y - below, 0)));
            Engine.Frame();
            for (int i = 0; i < 100 && body.velocity.y < 7; i++) Engine.Frame();
            for (int i = 0; i < 100 && body.velocity.y > 0; i++) Engine.Frame();
            tower.height.jump_increment();
            Console.WriteLine($"tap {tap}: hero at {hero.position.y:F1}, height {tower.height.GetComponent<Text>().text}, gold {tower.coins.GetComponent<Text>().text}");
        }

        // Then no more taps: the hero falls below the camera and dies.
        for (int i = 0; i < 2000 && Time.timeScale > 0; i++) Engine.Frame();
        Console.WriteLine($"death menu: \"{tower.menu.noteDeath.text}\", revive price {tower.menu.costBuyout.text}");
        Console.WriteLine($"reward: {tower.menu.deathBill.text.Replace("\n", ", ")} = {tower.reward.txt_summ.text.Replace("\n", ", ")}; {tower.reward.totalSumTXT.text}");
        Console.WriteLine($"gold saved: {PlayerPrefs.GetInt("gold")}");
        Console.WriteLine($"script errors: {Engine.Errors.Count}");
    }
}
