/*
 * Exercises the notes screen and the tutorial, where players buy and read story notes per hero and
 * reading certain notes unlocks other heroes. NotesScreen assembles a full notes_system_script
 * under an inactive root, wiring every reference before activation so its start-up sees them;
 * Bought seeds saved progress beforehand. Each note has a saved state under hero + "readHeroNotes"
 * + index: a purchase writes 1, the open note panel turns it to 2 and closing it to 3. Markers
 * show full alpha for 1 and 130/255 for 3. The tests call the screen's handlers directly and check
 * PlayerPrefs, sprites, markers and the snap-scrolling page.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NotesTests : EngineTest
{
    /// <summary>The notes screen as the menu scene holds it: heroes 2 and 3 locked.</summary>
    static notes_system_script NotesScreen()
    {
        // Everything hangs under one inactive root that is activated at the end, so the script's
        // Awake and Start run once every field below has been assigned.
        var root = Scenes.Obj("NotesScreen", active: false).transform;
        var n = Scenes.Obj("Notes", root).AddComponent<notes_system_script>();
        T Ui<T>(string name) where T : Component => Scenes.Add<T>(name, root);
        (n.notesOpenHeroOne, n.notesOpenHeroTwo, n.notesOpenHeroThree) = (Ui<Text>("count1"), Ui<Text>("count2"), Ui<Text>("count3"));
        // Thirteen icons, buttons, markers and buy buttons, one per note slot, which is why the
        // counters read as n/13.
        n.notesSprites = Enumerable.Range(0, 13).Select(i => Ui<Image>("noteIcon" + i)).ToArray();
        n.buttons = Enumerable.Range(0, 13).Select(i => Ui<Button>("note" + i)).ToArray();
        n.images = Enumerable.Range(0, 13).Select(i => Ui<Image>("marker" + i)).ToArray();
        n.buyButton = Enumerable.Range(0, 13).Select(i => Scenes.Obj("buy" + i, root)).ToArray();
        (n.slideOne, n.slideTwo, n.slideThree) = (Engine.Sprite("slide1"), Engine.Sprite("slide2"), Engine.Sprite("slide3"));
        (n.hywer, n.iri, n.weg, n.closeNotes) = (Engine.Sprite("hywer"), Engine.Sprite("iri"), Engine.Sprite("weg"), Engine.Sprite("closed"));
        n.header = Ui<Image>("header");
        n.buttonsBody = Scenes.Obj("buttonsBody", root);
        n.notesPanel = Scenes.Obj("notesPanel", root, active: false);
        n.notesPanelTXT = Ui<Text>("noteText");
        n.scrollStoryPanel = Scenes.Obj("scroll", root);
        // The hero pages live in a ScrollSnapRect whose container is the transform a swipe moves;
        // page 0 is hero one.
        var snap = n.scrollStoryPanel.AddComponent<ScrollSnapRect>();
        snap.container = Scenes.Obj("pages", n.scrollStoryPanel.transform).transform;
        (n.choiseHero2, n.choiseHero3, n.upHero2, n.upHero3) = (Ui<Button>("choise2"), Ui<Button>("choise3"), Ui<Button>("up2"), Ui<Button>("up3"));
        (n.storyHero2, n.storyHero3, n.infoBtn2, n.infoBtn3) = (Ui<Button>("story2"), Ui<Button>("story3"), Ui<Button>("info2"), Ui<Button>("info3"));
        // Heroes 2 and 3 start locked: their choose, upgrade and story buttons are disabled, as
        // are the second and third click effects and enabled markers.
        foreach (var b in new[] { n.choiseHero2, n.choiseHero3, n.upHero2, n.upHero3, n.storyHero2, n.storyHero3 }) b.enabled = false;
        (n.closeImgHero2, n.closeImgHero3) = (Ui<Image>("lock2"), Ui<Image>("lock3"));
        (n.clickEffect_1, n.clickEffect_2, n.clickEffect_3) = (Ui<Image>("fx1"), Ui<Image>("fx2"), Ui<Image>("fx3"));
        (n.clickEffectDown_1, n.clickEffectDown_2, n.clickEffectDown_3) = (Ui<Image>("fxDown1"), Ui<Image>("fxDown2"), Ui<Image>("fxDown3"));
        (n.clickBtnEnabled2, n.clickBtnEnabled3) = (Ui<Image>("enabled2"), Ui<Image>("enabled3"));
        foreach (var i in new[] { n.clickEffect_2, n.clickEffect_3, n.clickBtnEnabled2, n.clickBtnEnabled3 }) i.enabled = false;
        n.parentContainer = Scenes.Obj("heroes", root);
        (n.I, n.W) = (Scenes.Obj("I", root, active: false), Scenes.Obj("W", root, active: false));
        (n.buyNoteInfo, n.shopPanel, n.infoPanel, n.panelMSG) = (Scenes.Obj("buyInfo", root, active: false), Scenes.Obj("shop", root, active: false), Scenes.Obj("info", root, active: false), Scenes.Obj("msg", root, active: false));
        (n.textMessagesInfo, n.textAboutOpenedHero) = (Ui<Text>("infoText"), Ui<Text>("msgText"));
        root.gameObject.SetActive(true);
        Engine.Frame();
        return n;
    }

    static void Bought(int hero, params int[] states)
    {
        // For example, Bought(1, 3, 3, 1) saves hero1 = 3 notes and states 3, 3, 1 under
        // 1readHeroNotes0 to 1readHeroNotes2.
        PlayerPrefs.SetInt("hero" + hero, states.Length);
        for (int i = 0; i < states.Length; i++) PlayerPrefs.SetInt(hero + "readHeroNotes" + i, states[i]);
    }

    [Fact]
    public void J13_swiping_and_tapping_pages_show_each_heros_header_notes_and_markers_and_locked_pages_stay_out_of_reach()
    {
        PlayerPrefs.SetString("isLanguage", "notRussian");
        // Hero one owns six notes, the sixth bought but unread; hero two owns two, the first
        // unread and the second read.
        Bought(1, 3, 3, 3, 3, 3, 1);
        Bought(2, 1, 3);
        var n = NotesScreen();
        var scroll = n.scrollStoryPanel;
        Assert.Same(n.slideOne, n.header.sprite);
        // Six of hero one's icons show the hywer sprite, and the unread sixth note's marker is at
        // full alpha.
        Assert.Equal(6, n.notesSprites.Count(s => s.sprite == n.hywer));
        Assert.Equal(1f, n.images[5].color.a);

        // Only hero 1's page is open: a swipe comes back to it.
        Engine.Drag(scroll, new Vector2(600, 640), new Vector2(100, 640));
        // During the drag the buttons body hides. It returns after release once the scroll has
        // settled, here back on page 0 because hero two is locked.
        Assert.False(n.buttonsBody.activeSelf);
        Engine.Release(scroll);
        Engine.Run(1f);
        Assert.True(n.buttonsBody.activeSelf);
        Assert.Equal(0, scroll.GetComponent<ScrollSnapRect>().GetCurrentPage());
        Assert.Same(n.slideOne, n.header.sprite);

        // Reading note 5 of hero 1 opens hero 2's page; a swipe then reaches it.
        n.checkIsOpenHero();
        Engine.Drag(scroll, new Vector2(600, 640), new Vector2(100, 640));
        Engine.Run(0.2f);
        // 0.2 seconds into the 500-pixel drag, the container has followed it to x = -500, before
        // the release snaps it to a page.
        Assert.Equal(-500f, scroll.GetComponent<ScrollSnapRect>().container.localPosition.x);
        Engine.Release(scroll);
        Engine.Run(1f);
        Assert.Same(n.slideTwo, n.header.sprite);
        Assert.Equal(2, n.notesSprites.Count(s => s.sprite == n.iri));
        // Hero two's second note is bought, so its buy button hides and the third slot offers the
        // next purchase. Note 1 (unread) shows at full alpha and note 2 (read) at 130/255.
        Assert.False(n.buyButton[1].activeSelf);
        Assert.True(n.buyButton[2].activeSelf);
        Assert.Equal(1f, n.images[0].color.a);
        Assert.Equal(130f / 255f, n.images[1].color.a, 4);

        // Hero 3's page is still locked: a longer swipe stops at hero 2.
        Engine.Drag(scroll, new Vector2(700, 640), new Vector2(0, 640));
        Engine.Release(scroll);
        Engine.Run(1f);
        Assert.Equal(1, scroll.GetComponent<ScrollSnapRect>().GetCurrentPage());

        // ClickOne jumps back to hero one's page, restoring its header and its markers.
        n.ClickOne();
        Engine.Run(1f);
        Assert.Same(n.slideOne, n.header.sprite);
        Assert.Equal(0, scroll.GetComponent<ScrollSnapRect>().GetCurrentPage());
        Assert.Equal(1f, n.images[5].color.a);
    }

    [Fact]
    public void J14_a_note_for_999_gold_opens_the_heros_next_note_and_the_counters()
    {
        // 1000 gold against the 999 price leaves 1. The purchase becomes hero one's third note,
        // saved as state 1 and counted in hero1.
        PlayerPrefs.SetInt("gold", 1000);
        Bought(1, 3, 3);
        var n = NotesScreen();
        // The confirm panel is opened first, as a user would; a successful buyNote closes it
        // again.
        n.openInfoBuyNotesPanel();
        Assert.True(n.buyNoteInfo.activeSelf);
        n.buyNote();
        Assert.Equal(1, PlayerPrefs.GetInt("gold"));
        Assert.Equal(3, PlayerPrefs.GetInt("hero1"));
        Assert.Equal(1, PlayerPrefs.GetInt("1readHeroNotes2"));
        Assert.Same(n.hywer, n.notesSprites[2].sprite);
        Assert.True(n.buttons[2].enabled);
        Assert.False(n.buyButton[2].activeSelf);
        Assert.Equal(1f, n.images[2].color.a);
        Assert.Equal("3/13", n.notesOpenHeroOne.text);
        Assert.False(n.buyNoteInfo.activeSelf);
    }

    [Fact]
    public void J14_short_of_gold_the_shop_opens_and_nothing_is_saved()
    {
        // 998 is one short of the price, so buyNote opens the shop instead and writes no key.
        PlayerPrefs.SetInt("gold", 998);
        var n = NotesScreen();
        n.buyNote();
        Assert.True(n.shopPanel.activeSelf);
        Assert.Equal(998, PlayerPrefs.GetInt("gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("hero1"));
        Assert.Equal(0, PlayerPrefs.GetInt("1readHeroNotes0"));
    }

    [Fact]
    public void J15_reading_note_5_of_hero_1_counts_it_and_unlocks_hero_2_once()
    {
        PlayerPrefs.SetString("isLanguage", "notRussian");
        // Hero one owns five notes; note 5, saved under index 4, is bought but unread.
        Bought(1, 3, 3, 3, 3, 1);
        var n = NotesScreen();
        // storyClick refreshes the counter from the saved hero1 count.
        n.storyClick();
        Assert.Equal("5/13", n.notesOpenHeroOne.text);
        // getNumberNotes takes the 1-based note number, so notesClick opens the entry stored at
        // index 4 and moves its state from 1 to 2.
        n.getNumberNotes(5);
        n.notesClick();
        Assert.True(n.notesPanel.activeSelf);
        Assert.StartsWith("«Pleasure Time» newspaper snippet", n.notesPanelTXT.text);
        Assert.Equal(2, PlayerPrefs.GetInt("1readHeroNotes4"));

        // Closing finishes the read: state 3, readStoryHero1 set to 1 and the marker dimmed.
        // Because this is note 5 of hero one, the message panel announces IRI.
        n.CloseNotes();
        Assert.Equal(3, PlayerPrefs.GetInt("1readHeroNotes4"));
        Assert.Equal(1, PlayerPrefs.GetInt("readStoryHero1"));
        Assert.Equal(130f / 255f, n.images[4].color.a, 4);
        Assert.False(n.notesPanel.activeSelf);
        Assert.True(n.panelMSG.activeSelf);
        Assert.Equal("Now IRI can escape", n.textAboutOpenedHero.text);

        n.isOpenHero();
        n.isOpenHero();
        n.checkIsOpenHero();
        Assert.True(n.choiseHero2.enabled);
        Assert.True(n.upHero2.enabled);
        Assert.False(n.closeImgHero2.enabled);
        Assert.True(n.I.activeInHierarchy);
        Assert.Same(n.parentContainer.transform, n.I.transform.parent);
        Assert.False(n.choiseHero3.enabled);
        Assert.Single(Engine.AnalyticsEvents, e => e.name == "Players who open IRI");
        n.closeMSG();
        Assert.False(n.panelMSG.activeSelf);

        // Read again: the note stays counted once.
        n.notesClick();
        n.CloseNotes();
        Assert.Equal(1, PlayerPrefs.GetInt("readStoryHero1"));
    }

    [Fact]
    public void J15_note_13_of_hero_1_unlocks_hero_3_with_its_page_and_the_story_shows_in_Russian()
    {
        PlayerPrefs.SetString("isLanguage", "Russian");
        // Twelve read notes and a thirteenth bought but unread.
        Bought(1, Enumerable.Repeat(3, 12).Append(1).ToArray());
        var n = NotesScreen();
        n.storyClick();
        n.getNumberNotes(13);
        n.notesClick();
        // Any Cyrillic letter in the note text shows that the Russian story was loaded.
        Assert.Matches("[А-Яа-я]", n.notesPanelTXT.text);
        n.CloseNotes();
        Assert.Equal("Теперь WEG может сбежать", n.textAboutOpenedHero.text);
        n.isOpenHero();
        n.checkIsOpenHero();
        Assert.True(n.choiseHero3.enabled);
        Assert.True(n.W.activeInHierarchy);
        Assert.Single(Engine.AnalyticsEvents, e => e.name == "Players who open WEG");
        // After a second of settling, the scroll rests on page 1.
        Engine.Run(1f);
        Assert.Equal(1, n.scrollStoryPanel.GetComponent<ScrollSnapRect>().GetCurrentPage());
    }

    [Fact]
    public void J15_info_panels_tell_the_unlock_rules_in_the_language()
    {
        PlayerPrefs.SetString("isLanguage", "notRussian");
        var n = NotesScreen();
        n.infoPanel3();
        Assert.True(n.infoPanel.activeSelf);
        // Carriage returns are stripped so the comparison holds whatever line endings the stored
        // text uses.
        Assert.Equal("You need to find 5 notes IRI\n or 13 notes HYWER", n.textMessagesInfo.text.Replace("\r", ""));
        n.closeInfoPanel();
        Assert.False(n.infoPanel.activeSelf);
        // Only the saved key changes here, yet the next panel opens in Russian, so the language is
        // read when a panel opens.
        PlayerPrefs.SetString("isLanguage", "Russian");
        n.infoPanel2();
        Assert.StartsWith("Вам нужно найти 5 записок HYWER", n.textMessagesInfo.text);
    }

    [Fact]
    public void J16_the_tutorial_runs_its_five_steps_and_OK_returns_to_the_menu()
    {
        PlayerPrefs.SetString("isLanguage", "notRussian");
        // The tutorial is assembled under an inactive root: a hero with physics, a wall at x = 5
        // with a tall collider, five action objects, a ghost, firefly, note and message box. All
        // of them are wired before activation.
        var root = Scenes.Obj("Tutorial", active: false).transform;
        var heroObj = Scenes.Obj("TutorialHero", root);
        var body = heroObj.AddComponent<Rigidbody2D>();
        heroObj.AddComponent<BoxCollider2D>();
        var t = heroObj.AddComponent<trainingScript>();
        var wall = Scenes.Obj("TutorialWall", root, "wallTutorial");
        wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 20);
        wall.transform.position = new Vector3(5, 0, 0);
        (t.Hero, t.heroTransform, t.heroRigidbody) = (heroObj, heroObj.transform, body);
        (t.mainCanvas, t.NotesSystemObj) = (Scenes.Obj("MainCanvas", null, active: false), Scenes.Obj("NotesSystem", null, active: false));
        t.TrainingCanvas = Scenes.Obj("TrainingCanvas", root);
        t.platformSprite = Scenes.Sprites("platform", 3);
        var acts = Enumerable.Range(1, 5).Select(i => Scenes.Obj("action" + i, root, active: false)).ToArray();
        (t.action_1, t.action_2, t.action_3, t.action_4, t.action_5) = (acts[0], acts[1], acts[2], acts[3], acts[4]);
        t.platformObj = Scenes.Obj("Platform", root, active: false);
        t.platformObj.AddComponent<SpriteRenderer>();
        t.platformTransform = t.platformObj.transform;
        t.ghostObj = Scenes.Obj("TutorialGhost", root, active: false);
        t.ghostTransform = t.ghostObj.transform;
        t.script = t.ghostObj.AddComponent<trainingGhostScript>();
        t.laserSprite = Scenes.Add<SpriteRenderer>("Laser", root);
        t.laserKill = Scenes.Add<Image>("LaserButton", root);
        t.fireFly = Scenes.Obj("TutorialFirefly", root, active: false);
        t.fireFlyTransform = t.fireFly.transform;
        (t.goldEffect, t.winPanel) = (Scenes.Obj("GoldEffect", root, active: false), Scenes.Obj("WinPanel", root, active: false));
        t.notes = Scenes.Obj("Note", root, active: false);
        t.animNote = Scenes.Obj("NoteAnimation", root).transform;
        // Short step texts such as Step 1 let Step find the current message by its prefix;
        // messageRU is the Russian set.
        t.messageENG = Enumerable.Range(1, 5).Select(i => "Step " + i).ToArray();
        t.messageRU = Enumerable.Range(1, 5).Select(i => "Шаг " + i).ToArray();
        t.msBox = Scenes.Obj("MessageBox", root, active: false);
        (t.textInMsBox, t.winText) = (Scenes.Add<Text>("MessageText", root), Scenes.Add<Text>("WinText", root));
        root.gameObject.SetActive(true);

        // Waits up to 500 frames for the message box and checks that time is paused while it shows
        // step n. It then closes the box, expects action n to appear, runs the step's action and
        // expects time to resume.
        void Step(int n, System.Action act)
        {
            for (int i = 0; i < 500 && !t.msBox.activeSelf; i++) Engine.Frame();
            Assert.True(t.msBox.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            Assert.StartsWith("Step " + n, t.textInMsBox.text);
            t.closeMsBoxPanel();
            Assert.True(new[] { t.action_1, t.action_2, t.action_3, t.action_4, t.action_5 }[n - 1].activeSelf);
            act();
            Assert.Equal(1f, Time.timeScale);
        }

        Step(1, t.act_one);
        // Within 0.6 seconds after step one, the hero moves right at about 9 units per second,
        // checked to one decimal place.
        Engine.Run(0.6f);
        Assert.Equal(new Vector2(9, 9).x, body.velocity.x, 1);
        Step(2, t.act_two);
        Step(3, t.act_three);
        // Step three removes the ghost within 0.2 seconds.
        Engine.Run(0.2f);
        Assert.False(t.ghostObj.activeSelf);
        Step(4, t.act_four);
        Assert.True(t.goldEffect.activeSelf);
        Step(5, t.act_five);
        Assert.True(t.winPanel.activeSelf);
        // Step five opens the win panel; only the last line of its text is compared.
        Assert.Equal("Are you with us?", t.winText.text.Split('\n').Last());

        // OK ends the tutorial: the main canvas and notes system come back, and the training
        // canvas and tutorial hero are hidden.
        t.OkBtn();
        Assert.True(t.mainCanvas.activeSelf);
        Assert.True(t.NotesSystemObj.activeSelf);
        Assert.False(t.TrainingCanvas.activeSelf);
        Assert.False(heroObj.activeSelf);
    }
}
