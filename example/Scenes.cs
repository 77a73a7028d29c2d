// The engine's part that a Unity scene file would do: it builds, from the game's real classes,
// the objects that the menu, loading and tower scenes hold, and sets their public fields.
// Missing art is a blank sprite. The tests reuse these builders.
using System.Linq;
using DigitalRuby.Pooling;
using Light2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds scenes as object trees in code. Menu and Tower also record what they built in LastMenu
/// and LastTower, so callers can reach the components after the engine loads a scene.
/// </summary>
public static class Scenes
{
    /// <summary>Builds each scene when the engine loads it: 0 menu, 1 and 3 loading, 2 the tower.</summary>
    public static void Install()
    {
        // Each call adds another handler, so calling Install twice builds every loaded scene
        // twice. Any index other than 0 and 2 goes to Loading, which gives index 3 the preload
        // script and every other index the loading-screen scripts.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.buildIndex == 0) Menu();
            else if (scene.buildIndex == 2) Tower();
            else Loading(scene.buildIndex);
        };
    }

    // ---- small builders ----

    public static GameObject Obj(string name, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        // The tag is set when the object is made, so callers that need one, such as MainCamera on
        // the camera or touch on the pad, pass it here instead of setting it afterwards.
        var go = new GameObject(name) { tag = tag };
        // Only a child is moved. Its local position is zeroed so it starts at its parent's origin,
        // which keeps children such as the touch pusher centred on the pad wherever the pad goes.
        if (parent != null)
        {
            go.transform.SetParent(parent);
            go.transform.localPosition = new Vector3(0, 0, 0);
        }
        // The active state is applied last, after parenting. An object switched on under an
        // inactive root still waits until that root is switched on.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Makes a new object for every call, so each component gets an object of its own, and returns
    /// the component rather than the object.
    /// </summary>
    public static T Add<T>(string name, Transform parent) where T : Component
        => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// Names run from name0 to name followed by count-1: Sprites("firefly", 10) asks for firefly0
    /// through firefly9.
    /// </summary>
    public static Sprite[] Sprites(string name, int count)
        => Enumerable.Range(0, count).Select(i => Engine.Sprite(name + i)).ToArray();

    /// <summary>
    /// A Text on a new child object, holding the given starting text, or empty when none is given.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "") { var t = Add<Text>(name, parent); t.text = text; return t; }

    // ---- scenes 3 and 1: the preload, then the loading screen ----

    public static void Loading(int index)
    {
        // The root is built inactive, so the scripts' Awake and OnEnable wait until every
        // component has been added.
        var root = Obj("Loading" + index, active: false);
        if (index == 3) root.AddComponent<PreLoadScript>();
        else { root.AddComponent<load>(); root.AddComponent<time_scaler>(); }
        root.SetActive(true);
    }

    // ---- scene 0: menu ----

    /// <summary>A stat triangle: a template whose child 0 is its fill image, empty at first.</summary>
    static GameObject Triangle(string name)
    {
        var t = Engine.Prefab(name);
        // A fillAmount of 0 is an empty fill in the 0..1 range, so each template starts showing
        // nothing.
        Add<Image>("fill", t.transform).fillAmount = 0;
        return t;
    }

    /// <summary>The menu built last.</summary>
    public static Menu_Script LastMenu;

    /// <summary>
    /// Each call builds a whole new menu and replaces LastMenu. Install calls this when scene 0
    /// loads, and a caller may also call it directly.
    /// </summary>
    public static Menu_Script Menu()
    {
        var root = Obj("MenuScene", active: false);
        var canvas = Obj("Canvas", root.transform);
        canvas.AddComponent<Canvas>();
        var c = canvas.transform;
        // Menu_Script sits on a sibling of the canvas, not inside it, and reaches its UI only
        // through the fields set below.
        var m = Obj("Menu", root.transform).AddComponent<Menu_Script>();

        // The message box starts hidden. Its label is a child, so it shows and hides with the box.
        m.mBox = Obj("MessageBox", c, active: false);
        m.text = Label("MessageText", m.mBox.transform);
        m.panelStrength = Add<HorizontalLayoutGroup>("PanelStrength", c).gameObject;
        m.panelAgility = Add<HorizontalLayoutGroup>("PanelAgility", c).gameObject;
        m.panelIntellect = Add<HorizontalLayoutGroup>("PanelIntellect", c).gameObject;
        // Seven templates: one per stat, a first triangle per stat and one end piece, each with an
        // empty fill child.
        m.triangleStr = Triangle("triangleStr");
        m.triangleAgl = Triangle("triangleAgl");
        m.triangleInt = Triangle("triangleInt");
        m.firstStrTriangle = Triangle("firstStr");
        m.firstAglTriangle = Triangle("firstAgl");
        m.firstIntTriangle = Triangle("firstInt");
        m.endTriangle = Triangle("end");

        m.CharacterSprite = Add<Image>("CharacterSprite", c);
        m.hywer = Engine.Sprite("hywer");
        m.iri = Engine.Sprite("iri");
        m.weg = Engine.Sprite("weg");

        // Four of each, named Lock0..Lock3 and Level0..Level3, so index i of each array is the
        // object whose name ends in i.
        m.levelLocks = Enumerable.Range(0, 4).Select(i => Obj("Lock" + i, c)).ToArray();
        m.levelButtons = Enumerable.Range(0, 4).Select(i => Add<Button>("Level" + i, c)).ToArray();

        (m.strengtnOne, m.agilityOne, m.intellectOne) = (5, 4, 3);
        (m.strengtnTwo, m.agilityTwo, m.intellectTwo) = (4, 5, 3);
        (m.strengtnThree, m.agilityThree, m.intellectThree) = (3, 4, 5);

        m.priceStrength = Label("PriceStrength", c);
        m.priceAgility = Label("PriceAgility", c);
        m.priceIntellect = Label("PriceIntellect", c);
        m.coins1 = Label("Coins1", c);
        m.coins2 = Label("Coins2", c);
        // The two language labels get the fixed texts RU and ENG, while the price and coin labels
        // start empty.
        m.RUtxt = Label("RU", c, "RU");
        m.ENGtxt = Label("ENG", c, "ENG");
        // The example reads this toggle's isOn as RU when on and EN when off.
        m.switchTogle = Add<Toggle>("LanguageToggle", c);
        m.btnUpHeroS = Add<Button>("UpStrength", c);
        m.btnUpHeroA = Add<Button>("UpAgility", c);
        m.btnUpHeroI = Add<Button>("UpIntellect", c);
        m.blockPlayBtn = Add<Button>("Play", c);
        m.blockText = Label("Horoscope", c);
        // Both panels start hidden.
        m.cheatImg = Obj("CheatImage", c, active: false);
        m.creditsPanel = Obj("CreditsPanel", c, active: false);

        // LastMenu is set before the root turns on, so code that runs on activation already finds
        // this menu there.
        LastMenu = m;
        // Switching the root on is the last step, so Menu_Script and its UI wake with every public
        // field already assigned.
        root.SetActive(true);
        return m;
    }

    // ---- scene 2: the tower ----

    public class TowerScene
    {
        /// <summary>
        /// Handles to the tower's main components for callers. Tower fills them, and no object in
        /// the scene reads this class.
        /// </summary>
        public herojump_script hero;
        public camera_script camera;
        public create_pad_script pad;
        public menu_in_game menu;
        public Gold_Reward reward;
        public text_coins_script coins;
        public text_jumps_script height;
        public generate_monsters monsters;
        public GeneratorScript rooms;
        public LaserKill laser;
        public ParticleSystem coinsEffect;
    }

    /// <summary>The tower scene built last.</summary>
    public static TowerScene LastTower;

    public static TowerScene Tower()
    {
        // LastTower is replaced at the very start, before any object exists, so until Tower
        // returns it points at a half-filled TowerScene.
        var s = LastTower = new TowerScene();
        // The root stays inactive while everything below is wired, and is switched on only at the
        // end.
        var root = Obj("TowerScene", active: false).transform;

        // The main camera with its death collider below the view, and its lights.
        var cam = Obj("Main Camera", root, "MainCamera");
        cam.AddComponent<Camera>();
        // A 40 by 2 collider centred on the camera object, so it moves with the camera.
        cam.AddComponent<BoxCollider2D>().size = new Vector2(40, 2);
        var lighting = cam.AddComponent<LightingSystem>();
        s.camera = cam.AddComponent<camera_script>();
        // The camera script gets the lighting system from its own object, two materials and a
        // child light camera.
        s.camera.lightSystem = lighting;
        s.camera.ignore = Engine.Material("ignore");
        s.camera.point20 = Engine.Material("point20");
        s.camera.lightCamera = Add<Camera>("LightCamera", cam.transform);

        // The HUD.
        var canvasObj = Obj("Canvas", root);
        canvasObj.AddComponent<Canvas>();
        var ui = canvasObj.transform;
        var coinsText = Obj("Text_Coins", ui);
        // The Text is added before the script on the same object, so GetComponent<Text> there
        // finds it. The example reads the gold and height through these.
        coinsText.AddComponent<Text>();
        s.coins = coinsText.AddComponent<text_coins_script>();
        var heightText = Obj("Text_Height", ui);
        heightText.AddComponent<Text>();
        s.height = heightText.AddComponent<text_jumps_script>();

        // The hero.
        var heroObj = Obj("Hero", root, "hero");
        var body = heroObj.AddComponent<Rigidbody2D>();
        body.gravityScale = 1.7f;
        var heroCollider = heroObj.AddComponent<BoxCollider2D>();
        (heroCollider.size, heroCollider.isTrigger) = (new Vector2(1, 1.5f), false);
        heroObj.AddComponent<SpriteRenderer>();
        var h = s.hero = heroObj.AddComponent<herojump_script>();
        // The three effect children start hidden.
        h.freezeEffectChild = Obj("FreezeEffect", heroObj.transform, active: false);
        h.batEffectChild = Obj("BatEffect", heroObj.transform, active: false);
        h.dustGameObject = Obj("Dust", heroObj.transform, active: false);
        h.ps = Add<ParticleSystem>("FreezeParticles", heroObj.transform);
        // Three separate AudioSources on the hero, one per sound field, so each field points at
        // its own instance.
        h.jump = heroObj.AddComponent<AudioSource>();
        h.fallBodyAudio = heroObj.AddComponent<AudioSource>();
        h.dropBody = heroObj.AddComponent<AudioSource>();
        (h.hero1Side, h.hero2Side, h.hero3Side) = (Sprites("hywerSide", 3), Sprites("iriSide", 3), Sprites("wegSide", 3));
        (h.hero1Fall, h.hero2Fall, h.hero3Fall) = (Sprites("hywerFall", 3), Sprites("iriFall", 3), Sprites("wegFall", 3));
        // Each sprite set holds three, e.g. hywerSide0..hywerSide2.
        h.heroJumpFallSprites = Sprites("fall", 3);
        h.currentSprites = Sprites("side", 3);
        // These controls live on the HUD canvas, not under the hero, so they do not move with it.
        h.laserKill = Add<Button>("LaserButton", ui);
        h.laserKillAreaButton = Add<Button>("LaserAreaButton", ui);
        h.coldEffectIMG = Add<Image>("ColdEffect", ui);
        h.weaknessEffectIMG = Add<Image>("WeaknessEffect", ui);
        h.weaknesEffectImg = Add<Image>("WeaknessIcon", ui);
        h.laserKillImg = Engine.Sprite("laserKill");
        h.oldLaserKillImg = Engine.Sprite("oldLaserKill");
        h.countCharges = Label("Charges", ui);
        h.jumpButton = Obj("JumpButton", ui);
        var light = Add<LightSprite>("HeroLight", heroObj.transform);
        // The light sprite is a child of the hero and is also handed to the camera script.
        s.camera.heroLight = light;

        // The laser that kills the nearest enemy.
        s.laser = Add<LaserKill>("Laser", heroObj.transform);
        s.laser.startCountСharges = 3;
        s.laser.atackRadius = 6;
        s.laser.cooldownTime = 3;
        s.laser.audio = s.laser.gameObject.AddComponent<AudioSource>();
        s.laser.coolDownImg = Add<Image>("LaserCooldown", ui).gameObject;
        // The laser's charge label is the same Text as the hero's countCharges, so both scripts
        // refer to one label.
        s.laser.countChargesTEXT = h.countCharges;
        // Index 0 is the laser's own renderer, and 1 and 2 are the BeamBegin and BeamEnd children.
        // The begin and end transforms below come from indices 1 and 2, and the middle is the
        // laser object itself.
        s.laser.spriteRenderers = new[] { s.laser.gameObject.AddComponent<SpriteRenderer>(), Add<SpriteRenderer>("BeamBegin", s.laser.transform), Add<SpriteRenderer>("BeamEnd", s.laser.transform) };
        s.laser.beginTransform = s.laser.spriteRenderers[1].transform;
        s.laser.endTransform = s.laser.spriteRenderers[2].transform;
        s.laser.middleTransform = s.laser.transform;

        // The solid floor just under the start height, where the hero lands when it drops in.
        var floor = Obj("Floor", root).AddComponent<BoxCollider2D>();
        (floor.size, floor.isTrigger) = (new Vector2(20, 1), false);
        // The floor is 1 high and centred 0.5 below the start height, so its top edge is exactly
        // at starting_position: with a start of 10 it spans 9 to 10.
        floor.transform.position = new Vector3(0, global_value.starting_position - 0.5f, 0);

        // The tap pad, off until the jump button's first jump, its pusher (a child, so it stands
        // where the pad is) and the gold collector.
        var padObj = Obj("Pad", root, "touch", active: false);
        var padCollider = padObj.AddComponent<BoxCollider2D>();
        // The pad is 2 wide and 0.5 high, twice the width of the pusher's collider.
        padCollider.size = new Vector2(2, 0.5f);
        padObj.AddComponent<SpriteRenderer>();
        s.pad = padObj.AddComponent<create_pad_script>();
        s.pad.creationPlatform = padObj.AddComponent<AudioSource>();
        s.pad.animStart = Sprites("padStart", 3);
        s.pad.animEnd = Sprites("padEnd", 3);
        // The pad is parked at y = -100, far under the floor, while it is off.
        padObj.transform.position = new Vector3(0, -100, 0);
        // The pusher starts off. As a child at local 0, it stands at the pad's centre whenever it
        // is on.
        var pusherObj = Obj("TouchPusher", padObj.transform, active: false);
        pusherObj.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.5f);
        var pusher = pusherObj.AddComponent<TouchPusher>();
        // The pusher is given the pad's transform and the hero's body.
        pusher.touchTransform = padObj.transform;
        pusher.heroRB = body;
        s.pad.touchPusher = pusherObj;
        // The pad and the hero are linked both ways: the pad gets its pusher, and the hero gets
        // the pad's collider and object.
        h.touchCollider = padCollider;
        h.touchGmObj = padObj;
        var collectorObj = Obj("GoldCollector", root, "collector");
        var collector = collectorObj.AddComponent<GoldCollector>();
        collector.myCollider = collectorObj.AddComponent<CircleCollider2D>();
        // The collector's collider starts disabled while its object stays active.
        collector.myCollider.enabled = false;
        collector.myTransform = collectorObj.transform;

        // ParticleSystem and coinsEffect must share this object, because coinsEffect.effect plays
        // the ParticleSystem it finds with GetComponent on its own object.
        var effect = Obj("CoinsEffect", root);
        s.coinsEffect = effect.AddComponent<ParticleSystem>();
        effect.AddComponent<coinsEffect>();

        // The in-game menus, the death panel with its reward, the gate and the cradle.
        var menu = s.menu = Obj("MenuInGame", root).AddComponent<menu_in_game>();
        // The in-game menu is given the camera object, the hero's body and the coins script used
        // elsewhere in the scene.
        h.menu = menu;
        menu.MainCamera = cam;
        menu.heroRG = body;
        menu.scriptTextCoins = s.coins;
        var pause = Obj("PauseMenu", ui, active: false);
        menu.menu_items = new[] { pause };
        var deathPanel = Obj("DeathPanel", ui, active: false);
        deathPanel.AddComponent<Image>();
        // Gold_Reward lives on the death panel and its two labels are children, so they show and
        // hide with the panel.
        s.reward = deathPanel.AddComponent<Gold_Reward>();
        s.reward.txt_summ = Label("RewardValues", deathPanel.transform);
        s.reward.totalSumTXT = Label("RewardTotal", deathPanel.transform);
        // Order matters: index 0 is the death panel and index 1 is the no-coins panel, which the
        // missing-coins label below is placed under.
        menu.death_menu_items = new[] { deathPanel, Obj("NoCoinsPanel", ui, active: false) };
        // A single gate panel at index 0, which the gate note and refuse button below are placed
        // under.
        menu.win_menu_items = new[] { Obj("GatePanel", ui, active: false) };
        menu.buyoutBtn = Obj("BuyoutButton", deathPanel.transform);
        menu.restartBtn = Obj("RestartButton", deathPanel.transform);
        menu.goToUpHero = Obj("UpHeroButton", deathPanel.transform);
        menu.okBtn = Obj("OkButton", deathPanel.transform);
        menu.restartTXT = Obj("RestartText", deathPanel.transform);
        menu.upHeroTXT = Obj("UpHeroText", deathPanel.transform);
        menu.buybackTXT = Obj("BuybackText", deathPanel.transform);
        menu.deathBill = Label("DeathBill", deathPanel.transform);
        menu.noteDeath = Label("Replica", deathPanel.transform);
        menu.costBuyout = Label("BuyoutCost", deathPanel.transform);
        menu.howManyDoNotHaveCoins = Label("MissingCoins", menu.death_menu_items[1].transform);
        menu.buyCoinsPanel = Obj("ShopPanel", ui, active: false);
        menu.coinsTextPanel = Label("PanelCoins", ui);
        menu.notePendalf = Label("GateNote", menu.win_menu_items[0].transform);
        menu.refuseBTN = Add<Button>("RefuseButton", menu.win_menu_items[0].transform);
        menu.buyoutPanelLVLnext = Obj("GateNoCoinsPanel", ui, active: false);
        menu.coinsNeenBuyLEvelNext = Label("GateMissingCoins", menu.buyoutPanelLVLnext.transform);
        menu.needCoins = new[] { "1000", "2500", "5000" };
        menu.replicsHeroENG = Enumerable.Range(1, 17).Select(i => "Hero's line " + i).ToArray();
        menu.replicsHeroRU = Enumerable.Range(1, 17).Select(i => "Реплика героя " + i).ToArray();
        menu.VoluntarilyExit = Engine.Sprite("voluntarilyExit");
        // For i = 1..3 this makes objects named 100, 250 and 500, each a 12 by 1 collider placed
        // 2.74 below levelBeginings[i]. For example, i = 1 gives 100 at levelBeginings[1] - 2.74.
        for (int i = 1; i <= 3; i++)
        {
            var anchor = Obj(new[] { "", "100", "250", "500" }[i], root);
            anchor.AddComponent<BoxCollider2D>().size = new Vector2(12, 1);
            anchor.transform.position = new Vector3(0, global_value.levelBeginings[i] - 2.74f, 0);
        }
        Obj("pendalf", root);
        menu.cradleObj = Obj("Cradle", root);
        // cradle is cradleObj's own transform, so both fields point at one object.
        menu.cradle = menu.cradleObj.transform;

        // Rooms above the camera, and the spawner with one monster and one gold kind in the pool.
        var wall = Engine.Prefab("sideWall");
        // The wall template gets the wall tag and a 0.5 by 9.6 collider before any copy is made
        // from it.
        wall.tag = "wall";
        wall.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 9.6f);
        var back = Engine.Prefab("backWall");
        back.AddComponent<SpriteRenderer>();
        var earth = Engine.Prefab("earth");
        // The room generator is a child of the camera, like the monster generator, so both move
        // with it.
        var rooms = s.rooms = Add<GeneratorScript>("RoomGenerator", cam.transform);
        rooms.availableRooms = new[] { Engine.Prefab("room") };
        // Chained assignment: the generic array and all four per-level arrays are one shared array
        // object. Every level therefore has the same single prefab, and changing an element
        // changes it for all five fields.
        rooms.Wall_Back_Prefabs = rooms.backWall1 = rooms.backWall2 = rooms.backWall3 = rooms.backWall4 = new[] { back };
        rooms.Wall_L_R_Prefabs = rooms.sideWall1 = rooms.sideWall2 = rooms.sideWall3 = rooms.sideWall4 = new[] { wall };
        rooms.Earth_L_R_Prefabs = rooms.earth1 = rooms.earth2 = rooms.earth3 = rooms.earth4 = new[] { earth };

        // The pool keys are registered before the generator exists. AddPrefab replaces a key's
        // prefab but keeps its cache, so after a second Tower the pool still hands out cached
        // copies of the first prefab that still exist before copying the new one.
        SpawningPool.AddPrefab("ghost", GhostPrefab());
        SpawningPool.AddPrefab("firefly", FireflyPrefab());
        var m = s.monsters = Add<generate_monsters>("MonsterGenerator", cam.transform);
        // All four levels share one array holding ghost and one holding firefly, matching the keys
        // registered above.
        m.monstersL1 = m.monstersL2 = m.monstersL3 = m.monstersL4 = new[] { "ghost" };
        m.goldL1 = m.goldL2 = m.goldL3 = m.goldL4 = new[] { "firefly" };

        // The whole tower wakes at once, after every field is wired.
        root.gameObject.SetActive(true);
        return s;
    }

    /// <summary>
    /// The ghost template has the enemy tag, a circle collider and ghost_AI. Its destroyGhost
    /// returns copies made by CreateFromCache to the ghost cache, while any other object is only
    /// switched off.
    /// </summary>
    public static GameObject GhostPrefab()
    {
        var ghost = Engine.Prefab("ghost");
        ghost.tag = "enemy";
        ghost.AddComponent<CircleCollider2D>();
        ghost.AddComponent<SpriteRenderer>();
        ghost.AddComponent<ghost_AI>();
        ghost.AddComponent<GhostFreezeEffect>();
        return ghost;
    }

    public static GameObject FireflyPrefab()
    {
        var firefly = Engine.Prefab("firefly");
        firefly.AddComponent<SpriteRenderer>();
        firefly.AddComponent<CircleCollider2D>();
        var ai = firefly.AddComponent<firefly_AI>();
        // Ten frames, firefly0..firefly9. The GoldCollect child starts hidden.
        ai.sprites = Sprites("firefly", 10);
        ai.child_gold_collect = Obj("GoldCollect", firefly.transform, active: false);
        ai.audio = firefly.AddComponent<AudioSource>();
        return firefly;
    }
}
