/*
 * Builds each scene from code the way the editor would have stored it, then fills the level
 * database. Build maps a scene index to a builder: 0 the menu, 1 the map, and any other index a
 * level, with index 3 as the black hole variant. Each builder adds components and lets Fill create
 * the children named by their inspector fields. It then reparents and hides those children and
 * wires buttons to handler names. Planet kinds are made, turned into prefabs, and handed to
 * Database, which stores the same generated levels in a GameDB held by BridgeDB.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Editor;

/// <summary>
/// The game's four scenes as the editor would have them, and its level data (GameDB): 44 levels
/// and four black holes.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Index order matches Build: Menu 0, Map 1, Level 2, BlackHole 3.
    /// </summary>
    public static string[] Names = { "Menu", "Map", "Level", "BlackHole" };

    public static void Build(int index)
    {
        // Index 2 builds Level(false) and index 3 builds Level(true).
        if (index == 0) Menu();
        else if (index == 1) Map();
        else Level(index == 3);
    }

    static void Music()
    {
        // The AudioSource comes with the object, before MusicManager is added, so MusicManager's
        // Awake can find it.
        var music = Fill(Go("music", null, typeof(AudioSource)).AddComponent<MusicManager>());
        // MusicManager.Play looks clips up by name, so callers must use these names.
        music.clips = new[] { "boostBuyClip", "buyMoneyClip", "upgradeClip", "boostClip" }.Select(Resources.Load<AudioClip>).ToArray();
    }

    static GameObject Canvas()
    {
        return Go("mainCanvas", null, typeof(Canvas));
    }

    static Bank Bank(GameObject go)
    {
        // Fill runs first, so Bank's own fields get their children before the pack buttons are
        // added beside them.
        var bank = Fill(go.AddComponent<Bank>());
        // Each pack button passes its zero-based index: buyPack1 calls BuyCrystals(0) and buyPack4
        // calls BuyCrystals(3).
        for (int i = 0; i < 4; i++) Button("buyPack" + (i + 1), go.transform, bank, "BuyCrystals", i);
        return bank;
    }

    static void Menu()
    {
        Add<Achievements>("achievements");
        Add<UnityAdsController>("ads");
        Add<BillingController>("billing");
        Music();
        var canvas = Canvas().transform;
        // Fill makes every panel, text and image MenuUI declares as a direct child of the canvas;
        // the lines below move them into their panels.
        var menu = Fill(canvas.gameObject.AddComponent<MenuUI>());
        menu.soundSprites = new[] { Resources.Load<Sprite>("soundOff"), Resources.Load<Sprite>("soundOn") };

        var main = menu.mainPanel.transform;
        foreach (Component c in new Component[] { menu.bestResultText, menu.gamesText, menu.soundButtonSprite }) c.transform.SetParent(main);
        // The sound button is the image object Fill made, given a Button of its own.
        menu.soundButtonSprite.gameObject.AddComponent<Button>().onClick.AddPersistentListener(menu, "OnSoundClick");
        Button("playButton", main, menu, "OnPlayBtn");
        Button("shipButton", main, menu, "OnShipBtn");
        Button("boostsButton", main, menu, "OnBoostsBtn");
        Button("bankButton", main, menu, "OnBankBtn");
        Button("adButton", main, menu, "OnMoneyBuyForAd", 10);
        Button("achievementsButton", main, menu, "OnAchievementsBtn");
        Button("leaderboardButton", main, menu, "OnLeaderboardsBtn");
        Button("communityButton", main, menu, "OnCommunityBtn");
        Button("exitButton", main, menu, "OnExitBtn");
        // Each social button passes its network's short name as the argument.
        foreach (var network in new[] { "fb", "ok", "vk", "gplus" }) Button(network + "Button", menu.socialPanel.transform, menu, "OnSocialNetworkBtn", network);

        var balance = Go("balancePanel", canvas);
        // The balance text moves into a panel of its own, which starts hidden with the others
        // below.
        menu.balanceText.transform.SetParent(balance.transform);

        var ship = menu.shipPanel.transform;
        foreach (Component c in new Component[] { menu.nextShipSpeed, menu.nextShipImage, menu.lifesCountImage, menu.comingSoonText }) c.transform.SetParent(ship);
        menu.nextShipHealth.transform.SetParent(Go("healthPanel", ship).transform);
        menu.nextShipPrice.transform.SetParent(Go("pricePanel", ship).transform);
        menu.upgradeBtn.transform.SetParent(ship);
        // upgradeBtn is a GameObject field, so its Button is added to it here.
        menu.upgradeBtn.AddComponent<Button>().onClick.AddPersistentListener(menu, "OnBuyBtn");
        Button("shipBankButton", ship, menu, "OnBankBtn");
        Button("shipBackButton", ship, menu, "OnBackBtn");

        var boosts = Go("boostsPanel", canvas).transform;
        var grid = boosts.gameObject.AddComponent<UIGrid>();
        // The grid's cell is an Image object taken out of the scene as a prefab; the grid is 2 by
        // 2.
        grid.gridObject = Prefab(Go("boostCell", null, typeof(Image)));
        grid.sizeX = grid.sizeY = 2;
        foreach (Component c in new Component[] { menu.speedBoostCount, menu.slowTimeBoostCount, menu.repairBoosCount, menu.slowShieldBoostCount }) c.transform.SetParent(boosts);
        // Boost buttons pass 1 to 4, counting from one, unlike the bank packs.
        Button("buySpeedButton", boosts, menu, "OnBoostBuy", 1);
        Button("buySlowTimeButton", boosts, menu, "OnBoostBuy", 2);
        Button("buyRepairButton", boosts, menu, "OnBoostBuy", 3);
        Button("buySlowShieldButton", boosts, menu, "OnBoostBuy", 4);
        Button("boostsBackButton", boosts, menu, "OnBackBtn");

        Bank(menu.bankPanel);
        Button("bankBackButton", menu.bankPanel.transform, menu, "OnBackBtn");
        // Only the main panel stays visible when the menu opens.
        foreach (var panel in new[] { menu.shipPanel, menu.bankPanel, menu.socialPanel, balance }) panel.SetActive(false);
    }

    static void Map()
    {
        Music();
        Add<Record>("record");
        // The map's levels are built from five null kinds, so its level data carries counts and
        // stars but no planet prefabs.
        Database(new GameObject[5]);
        var windows = Add<WindowsController>("windowsController");
        // Windows must be built before the tutorial, whose second target lies inside
        // levelInfoWindow.
        Windows(windows);
        var canvas = Canvas();
        var map = canvas.AddComponent<MapUI>();
        // mainCanvas is set before Fill, which skips fields that already have a value, so no extra
        // child canvas is made.
        map.mainCanvas = canvas.GetComponent<Canvas>();
        Fill(map).loading.SetActive(false);
        // Level buttons pass their number, 1 to 44, to OnLevelBtn.
        for (int i = 1; i <= 44; i++) Button("level" + i, canvas.transform, map, "OnLevelBtn", i);
        Button("blackHoleButton", canvas.transform, windows, "OpenBlackHoleWindow");
        Button("bankButton", canvas.transform, windows, "OpenBank");
        Button("boostShopButton", canvas.transform, windows, "OpenBoostShop");
        Button("shipUpgradeButton", canvas.transform, windows, "OpenShipUpgrade");
        Button("settingsButton", canvas.transform, windows, "OpenSettings");

        var tutorial = Fill(Add<TutorialMap>("tutorial", canvas.transform));
        // The arrow and text start fully transparent.
        tutorial.arrow.alpha = tutorial.text.alpha = 0;
        tutorial.fadeSpeed = 2;
        // The tutorial's first step points at level1 and its second at the level info window's
        // play button; Host.Click reads the target at step - 1.
        tutorial.targets = new[] { Find(canvas, "level1"), Find(windows.levelInfoWindow, "playButton") };
        tutorial.scale = new[] { 1f, 1f };
        tutorial.x = tutorial.y = new float[2];
        tutorial.textUp = new[] { "TutorialChooseLevel", "TutorialPressPlay" };
        tutorial.textDown = tutorial.textCenteredUp = tutorial.textCenteredDown = new[] { "", "" };
        tutorial.btn.onClick.AddPersistentListener(tutorial, "OnPressBtn");
        tutorial.btnBig.onClick.AddPersistentListener(tutorial, "OnPressBtn");
    }

    static T Window<T>(string name) where T : Window
    {
        // Fill places each window's field children under the window object itself.
        return Fill(Go(name).AddComponent<T>());
    }

    /// <summary>The popup prefabs of WindowsController.</summary>
    static void Windows(WindowsController w)
    {
        var bank = Window<Window>("bankWindow");
        // The bank window reuses the menu's bank layout and pack buttons.
        Bank(bank.gameObject);
        Button("closeButton", bank.transform, bank, "Close");
        w.bankWindow = bank.gameObject;
        w.boostShopWindow = Window<BoostShopWindow>("boostShopWindow").gameObject;

        var ship = w.shipUpgradeWindow = Window<ShipUpgradeWindow>("shipUpgradeWindow").gameObject;
        // Move needs every named child to exist already; Find returning null would throw here.
        Move(ship, "nextShipAvailable", "upgradeButton", "fuelText", "speedText", "shipImage", "price", "starsToUnlock");
        // lockedPanel is created inside nextShipNotAvailable before the next line moves children
        // into it.
        Go("lockedPanel", Find(ship, "nextShipNotAvailable").transform);
        Move(ship, "lockedPanel", "starsToUnlockWhenBlock", "buyUpgrade", "priceReal");
        Hide(ship, "nextShipAvailable", "nextShipNotAvailable", "comingSoon");

        var settings = Window<SettingsWindow>("settingsWindow");
        w.settingsWindow = settings.gameObject;
        w.communityWindow = Window<CommunityWindow>("communityWindow").gameObject;
        // The community window records the settings window as its preWindow.
        w.communityWindow.GetComponent<Window>().preWindow = settings;
        w.blackHoleWindow = Window<BlackHoleWindow>("blackHoleWindow").gameObject;
        Hide(w.blackHoleWindow, "worldRecord");
        w.pauseWindow = Window<PauseWindow>("pauseWindow").gameObject;
        w.levelInfoWindow = Window<LevelInfoWindow>("levelInfoWindow").gameObject;

        var result = Window<LevelResultWindow>("levelResultWindow");
        // stars is not public, so Set assigns the three images by reflection.
        Set(result, "stars", new[] { Add<Image>("star1", result.transform), Add<Image>("star2", result.transform), Add<Image>("star3", result.transform) });
        Go("awardPanel", result.transform);
        Move(result.gameObject, "awardPanel", "award");
        Hide(result.gameObject, "awardPanel", "nextLevelButton");
        w.levelResultWindow = result.gameObject;

        w.buyBoostWindow = Window<BoostBuyWindow>("buyBoostWindow").gameObject;
        w.blackHoleResultWindow = Window<BlackHoleResultWindow>("blackHoleResultWindow").gameObject;
        Hide(w.blackHoleResultWindow, "worldRecordText");
        // All eleven windows become prefabs only after their children are arranged.
        foreach (var window in new[] { w.bankWindow, w.boostShopWindow, ship, w.settingsWindow, w.communityWindow, w.blackHoleWindow,
            w.pauseWindow, w.levelInfoWindow, w.levelResultWindow, w.buyBoostWindow, w.blackHoleResultWindow })
            Prefab(window);
    }

    /// <summary>
    /// Each level starts with plain planets; from the fifth planet on double-shielded ones join, from
    /// the tenth rocket and asteroid planets. Stars come at n+1, 2n+2 and 3n+3 planets.
    /// </summary>
    static void Database(GameObject[] kinds)
    {
        // Level n needs n+1, 2n+2 and 3n+3 planets for its stars and pays 5n+5 for three: level 1
        // needs 2, 4 and 6 and pays 10; level 44 needs 45, 90 and 135 and pays 225.
        var levels = new List<LevelData>();
        for (int n = 1; n <= 44; n++)
            levels.Add(new LevelData
            {
                startPack = new List<GameObject> { kinds[0] }, targetsPack = Packs(kinds), targetPackInterval = 5,
                planetsToStars1 = n + 1, planetsToStars2 = 2 * n + 2, planetsToStars3 = 3 * n + 3, awardFor3Stars = 5 * n + 5,
                dropData = new DropData { dropChance = 20, minCrystalsDrop = 1, maxCrystalsDrop = 3 }
            });
        var blackHoles = new List<BlackHoleData>();
        // The four black holes share one setup, with no star thresholds and a drop chance of 30
        // instead of 20.
        for (int n = 1; n <= 4; n++)
            blackHoles.Add(new BlackHoleData
            {
                startPack = new List<GameObject> { kinds[0] }, targetsPacks = Packs(kinds), targetPackInterval = 5,
                dropData = new DropData { dropChance = 30, minCrystalsDrop = 1, maxCrystalsDrop = 3 }
            });
        var db = ScriptableObject.CreateInstance<GameDB>();
        // The two lists go into GameDB through Set, which reaches private fields too.
        Set(db, "levelsData", levels);
        Set(db, "blackHolesData", blackHoles);
        Add<BridgeDB>("bridgeDB").dataBase = db;
    }

    static List<TargetsPack> Packs(GameObject[] kinds)
    {
        // The first pack is kinds[1], the double planet; the second is kinds[2] and kinds[3],
        // rocket and asteroid.
        return new List<TargetsPack> { new TargetsPack { targets = new[] { kinds[1] } }, new TargetsPack { targets = new[] { kinds[2], kinds[3] } } };
    }

    static GameObject Planet(string name, int id, int shields)
    {
        var planet = Go(name, null, typeof(Animator));
        var target = Fill(planet.AddComponent<Target>());
        target.ID = id;
        // More than one shield makes the planet double-sided: Planet("doublePlanet", 1, 2) gets
        // two.
        target.isDubleSideShields = shields > 1;
        target.shields = new BaseShield[shields];
        for (int i = 0; i < shields; i++)
        {
            var shield = Go("shield", planet.transform, typeof(Collider2D));
            // The tag lets Host's hit command find a shield collider.
            shield.tag = "Shield";
            target.shields[i] = shield.AddComponent<CircleShield>();
        }
        return planet;
    }

    /// <summary>An enemy or asteroid: its animation ends after a few seconds and calls the behaviour.</summary>
    static void Flyer(string name, GameObject planet, StateMachineBehaviour behaviour)
    {
        var animator = Go(name, planet.transform, typeof(SpriteRenderer)).AddComponent<Animator>();
        // Each flyer's animation state lasts 3 before its behaviour runs.
        animator.stateLength = 3;
        animator.behaviours.Add(behaviour);
    }

    static void Level(bool blackHole)
    {
        Fill(Add<GameState>("gameState"));
        Music();
        Add<UnityAdsController>("ads");
        // Only the black hole scene gets a Record object.
        if (blackHole) Add<Record>("record");

        var drop = Go("drop", null, typeof(SpriteRenderer), typeof(Animator), typeof(Collider2D), typeof(PickUpClip));
        Fill(drop.AddComponent<Drop>());
        var rocket = Planet("rocketPlanet", 2, 1);
        // The enemy's behaviour carries the drop prefab it can leave behind.
        Flyer("enemy", rocket, new AnimatorEnemy { drop = drop });
        var asteroid = Planet("asteroidPlanet", 3, 1);
        Flyer("asteroid", asteroid, new AnimatorAsteroid());
        var ufo = Planet("ufo", 4, 1);
        ufo.AddComponent<SpriteRenderer>();
        // meetType gets 1, which Set converts to the field's enum.
        Set(ufo.AddComponent<MeetForAchievemennt>(), "meetType", 1);
        // The order fixes the kinds Database and Packs index: 0 plain, 1 double, 2 rocket, 3
        // asteroid, 4 ufo.
        var kinds = new[] { Planet("planet", 0, 1), Planet("doublePlanet", 1, 2), rocket, asteroid, ufo };
        foreach (var prefab in kinds) Prefab(prefab);
        Prefab(drop);
        // The kinds are prefabs by now, so the level data refers to prefabs and not to scene
        // objects.
        Database(kinds);

        Go("background", null, typeof(SpriteRenderer)).AddComponent<BackgroundController>();
        var sun = Go("sun", null, typeof(SpriteRenderer));
        // The sun sits 30 units above the origin.
        sun.transform.position = new Vector3(0, 30);
        sun.AddComponent<MeetForAchievemennt>();
        var player = Go("player", null, typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(Collider2D)).AddComponent<Player>();
        // sun is set before Fill, so Fill leaves the field alone.
        player.sun = sun.transform;
        Fill(player);
        // The camera is a child of the player, so it moves with the player.
        Go("camera", player.transform, typeof(Camera)).GetComponent<Camera>().orthographicSize = 8;
        var field = Add<Field>("field");
        field.crystal = drop;
        field.targetUFO = ufo;
        Set(field, "planetSprites", new[] { "planet1", "planet2", "planet3" }.Select(Resources.Load<Sprite>).ToArray());
        var loader = Add<DataLoader>("dataLoader");
        Set(loader, "field", field);
        // The loader reads black hole data in the black hole scene and level data otherwise.
        Set(loader, "dataType", blackHole ? DataLoader.DataType.BlackHoleData : DataLoader.DataType.LevelData);

        var canvas = Canvas();
        canvas.AddComponent<Animator>();
        var hud = Fill(canvas.AddComponent<HUD>());
        // Fill's Find includes the root, and the canvas is named mainCanvas, so a mainCanvas field
        // is filled with the canvas's own Canvas, the same value assigned after Fill.
        if (blackHole)
            Fill(canvas.AddComponent<BlackHoleUI>()).mainCanvas = canvas.GetComponent<Canvas>();
        else
            Fill(canvas.AddComponent<LevelUI>()).mainCanvas = canvas.GetComponent<Canvas>();
        var fail = hud.failPanel.transform;
        hud.resultText.transform.SetParent(fail);
        hud.continuePriceText.transform.SetParent(fail);
        Button("continueButton", fail, hud, "OnContinue");
        Button("failMenuButton", fail, hud, "OnMenuBtn");
        Button("failRestartButton", fail, hud, "Restart");
        // failPanel, pausePanel and loading start hidden; Hide needs each of them to exist.
        Hide(canvas, "failPanel", "pausePanel", "loading");

        var boosts = new[] { BoostType.PlayerSpeedUp, BoostType.SlowMotion, BoostType.Repair, BoostType.ShieldsSpeedDown };
        var names = new[] { "speedBoost", "slowTimeBoost", "repairBoost", "slowShieldBoost" };
        for (int i = 0; i < boosts.Length; i++)
        {
            var button = Go(names[i], hud.boostsPanel.transform, typeof(Button), typeof(Image)).AddComponent<BoostButton>();
            // The boost is set before Fill, so each button's remaining fields are filled only
            // after its type is known.
            Set(button, "boost", new Boost { type = boosts[i] });
            Fill(button);
        }
    }
}

/// <summary>The drop's PickUp clip: over its half second the sprite fades out.</summary>
class PickUpClip : MonoBehaviour
{
    Animator animator;
    SpriteRenderer sprite;

    void Awake()
    {
        animator = GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // The fade runs only while the animator is in its PickUp state.
        if (animator.state != "PickUp") return;
        var color = sprite.color;
        // Alpha falls by deltaTime / 0.5 each frame: at 1/60 s a frame it loses 1/30, so it
        // reaches zero after 30 frames.
        color.a -= Time.deltaTime / 0.5f;
        sprite.color = color;
    }
}
