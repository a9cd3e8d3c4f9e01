/*
 * Builds both scenes in code, as the builders that the frame loop calls on load. MainScene makes
 * the menu, and GameplayScene makes the HUD, the player and three levels. Small helpers make plain
 * objects, labels and panels and place them; Set writes fields by reflection where the scripts
 * keep them non-public. Everything is created while the loop is building, so no Awake or OnEnable
 * runs until the builder returns; the loader then wakes every active object. Objects passed to
 * MakePrefab leave the scene list and serve only as templates for Instantiate.
 */
using System.Linq;
using System.Reflection;
using Exploder;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scene files would hold: each object named after the field that holds it, each field
/// that the scripts read set as the scene sets it. Times are short, so that a run takes seconds.
/// </summary>
public static class Scenes
{
    static GameObject Obj(string name, GameObject parent = null, bool active = true, bool ui = false)
    {
        var g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// An active UI object with a Text, empty unless text is given.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent, true, true).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A UI object with an Image; it starts inactive unless active is passed, as most dialogs start
    /// closed.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, bool active = false)
    {
        var g = Obj(name, parent, active, true);
        g.AddComponent<Image>();
        return g;
    }

    /// <summary>
    /// Sets the world position and returns the same object, so a call can wrap Obj or Panel.
    /// </summary>
    static GameObject At(GameObject g, float x, float y, float z)
    {
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>Sets a private [SerializeField] field, as the scene file does.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    /// <summary>
    /// Three UI objects that share one name, so Host's Find reaches only the first of them.
    /// </summary>
    static GameObject[] Stars(GameObject parent, string name) =>
        Enumerable.Range(0, 3).Select(i => Obj(name, parent, true, true)).ToArray();

    public static void MainScene()
    {
        var canvas = Obj("mainCanvas", null, true, true);
        var ui = Obj("MainUIController").AddComponent<MainUIController>();
        // Host's Show prints "not interactable" for this object when the group's interactable is
        // false.
        ui.mainCanvas = canvas.AddComponent<CanvasGroup>();
        ui.tapSound = new AudioClip();
        ui.source = ui.gameObject.AddComponent<AudioSource>();
        ui.mainMenu = Panel("mainMenu", canvas, true);
        ui.canvasMessage = Label("canvasMessage", canvas, "GUN SELECTION");
        ui.totalCash = Label("totalCash", canvas);
        Label("storyText", canvas, "Hold the zone. Refuel the truck.").gameObject.AddComponent<TyperWriter>().textTimer = 0.05f;
        Obj("ShareChanged", canvas, true, true).AddComponent<ShareChanged>();
        Obj("ShowLeaderBoard", canvas, true, true).AddComponent<ShowLeaderBoard>();

        // The store starts hidden, 720 units below the origin.
        ui.store = At(Panel("store", canvas), 0, -720, 0);
        var move = ui.store.AddComponent<SimpleMove>();
        move.time = 0.3f;
        ui.gunSelection = Panel("gunSelection", canvas);
        ui.guns3D = Obj("guns3D", null, false);
        ui.levelsSelection = Panel("levelsSelection", canvas);
        // Level numbers 0 to 2 give the buttons levelButton1 to levelButton3.
        for (int i = 0; i < 3; i++) LevelButton(ui.levelsSelection, i, ui.tapSound);

        ui.FreeCashDialoge = Panel("FreeCashDialoge", canvas);
        ui.FreeCashDialoge.AddComponent<SimpleFade>().time = 0.5f;
        ui.videoNotAvailble = Panel("videoNotAvailble", canvas);
        Label("message", ui.videoNotAvailble, "Video not available");
        ui.rateUsDialog = Panel("rateUsDialog", canvas);
        var scale = ui.rateUsDialog.AddComponent<SimpleScale>();
        scale.finalSize = new Vector3(1.2f, 1.2f, 1);
        scale.time = 0.5f;
        ui.moreGamesDialog = Panel("moreGamesDialog", canvas);
        ui.moreGamesDialog.AddComponent<SimpleRotate>().angle = 20;
        // quitDialog and loading have no parent, so they are inactive roots outside the canvas and
        // Show lists them on their own.
        ui.quitDialog = Panel("quitDialog", null);
        ui.loading = Panel("loading", null);
        ui.loading.AddComponent<Loading>();

        // Both are active roots; AddsManager's Awake sets its Instance when the scene is woken.
        Obj("AddsManager").AddComponent<AddsManager>();
        Obj("SoundPoolInit").AddComponent<SoundPoolInit>();
    }

    static void LevelButton(GameObject parent, int levelNo, AudioClip tapSound)
    {
        // Each level button carries a Button, so Host refuses a click on it while it is not
        // interactable.
        var button = Obj("levelButton" + (levelNo + 1), parent, true, true);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        var level = button.AddComponent<LevelSelection>();
        level.levelNo = levelNo;
        level.tapSound = tapSound;
        level.source = button.AddComponent<AudioSource>();
        // levelTxt holds a child label named "number".
        level.levelTxt = Label("levelTxt", button);
        Label("number", level.levelTxt.gameObject);
        level.levelLock = Obj("levelLock", button, true, true);
        // The star panel starts inactive, holding three "star" objects.
        level.starPanel = Obj("starPanel", button, false, true);
        level.star = Stars(level.starPanel, "star");
        level.levelTimeText = Label("levelTimeText", button);
    }

    public static void GameplayScene()
    {
        var hud = Obj("hud", null, true, true);
        var ui = Obj("_UIController", hud, true, true).AddComponent<UIController>();
        ui.source = ui.gameObject.AddComponent<AudioSource>();
        ui.clickSound = new AudioClip();
        ui.hudWaveText = Label("hudWaveText", hud);
        ui.playerHealthText = Obj("playerHealthText", hud, true, true).AddComponent<Image>();
        ui.ammoText = Label("ammoText", hud);
        ui.hudTimeText = Label("hudTimeText", hud);
        ui.hudHeadshotText = Label("hudHeadshotText", hud);
        ui.hudEnemyText = Label("hudEnemyText", hud);
        ui.hudLevelStar = Stars(hud, "hudLevelStar");
        ui.headShotEffect = Obj("headShotEffect", hud, false, true);
        ui.btUse = Obj("btUse", hud, false, true);
        ui.warmupTimeCounter = Label("warmupTimeCounter", hud);
        ui.SmallCounter = Label("SmallCounter", hud);
        ui.adTimeCounter = Label("adTimeCounter", hud);
        ui.levelsStartDialog = Panel("levelsStartDialog", hud);
        ui.startLevelText = Label("startLevelText", ui.levelsStartDialog);
        ui.pauseDialog = Panel("pauseDialog", hud);
        ui.sensitivitySlider = Obj("sensitivitySlider", ui.pauseDialog, true, true).AddComponent<Slider>();
        ui.taskDialog = Panel("taskDialog", hud);
        ui.taskText = Label("taskText", ui.taskDialog);
        ui.ItemsList = Panel("ItemsList", hud);
        ui.itemListParent = Obj("itemListParent", ui.ItemsList, true, true);
        // Built as a root, then made a prefab with its two labels, so none of the three are in the
        // scene; copies come only through Instantiate.
        ui.itemsListPrefab = Obj("itemsListPrefab", null, true, true);
        Label("itemName", ui.itemsListPrefab);
        Label("itemCount", ui.itemsListPrefab);
        EngineLoop.MakePrefab(ui.itemsListPrefab);
        ui.gameOverDialog = Panel("gameOverDialog", hud);
        ui.gameOverMessage = Label("gameOverMessage", ui.gameOverDialog);
        ui.levelCompleteDialog = Panel("levelCompleteDialog", hud);
        ui.playerLevelStar = Stars(ui.levelCompleteDialog, "playerLevelStar");
        ui.CashText = Label("CashText", ui.levelCompleteDialog);
        ui.headshotText = Label("headshotText", ui.levelCompleteDialog);
        ui.usedTimeText = Label("usedTimeText", ui.levelCompleteDialog);
        ui.loading = Panel("loading", hud);
        var rateUs = Obj("RateUS_Popup", hud, true, true).AddComponent<RateUS_Popup>();
        // The dialog is a child of the popup object and starts inactive.
        rateUs.rateUsDialog = Panel("rateUsDialog", rateUs.gameObject);
        AzuObjectPool.instance = Obj("AzuObjectPool").AddComponent<AzuObjectPool>();

        var player = Obj("ourPlayer");
        ui.player = player.AddComponent<FPSPlayer>();
        // Full health: hit points and maximum are both 100.
        ui.player.hitPoints = ui.player.maximumHitPoints = 100;
        ui.player.FPSWalkerComponent = player.AddComponent<FPSWalker>();
        ui.player.FPSWalkerComponent.capsule = player.AddComponent<CapsuleCollider>();
        // The camera sits 1.6 up at (0, 1.6, 0) as its own world position, under the player.
        var cameraObject = At(Obj("cameraControl", player), 0, 1.6f, 0);
        cameraObject.AddComponent<Camera>();
        var cameraControl = cameraObject.AddComponent<CameraControl>();
        cameraControl.playerObj = player;
        var weapons = Obj("playerWeapon", cameraObject);
        ui.playerWeapon = weapons.AddComponent<PlayerWeapons>();
        var weapon = Obj("weapon", weapons).AddComponent<WeaponBehavior>();
        // 30 rounds in the weapon and 90 in reserve.
        weapon.bulletsLeft = 30;
        weapon.ammo = 90;
        weapon.weaponMesh = Obj("weaponMesh", weapon.gameObject);
        ui.playerWeapon.CurrentWeaponBehaviorComponent = weapon;

        var levels = Obj("_levelController").AddComponent<LevelsController>();
        ui._levelController = levels;
        levels._UIController = ui;
        levels.player = ui.playerWeapon;
        levels.ourPlayer = player;
        // cameraControl is not public on LevelsController, hence Set.
        Set(levels, "cameraControl", cameraControl);
        levels.enemyExploder = Obj("enemyExploder").AddComponent<ExploderObject>();
        levels.otherItemsExploder = Obj("otherItemsExploder").AddComponent<ExploderObject>();
        levels.gunsScope = new Sprite[0];
        // Both start as inactive roots.
        levels.ennviroment = Obj("ennviroment", null, false);
        levels.friendlySoldiers = Obj("friendlySoldiers", null, false);
        // Star limits of 10 and 20 seconds and a reward of 100.
        levels.levelsMin3StarTime = 10;
        levels.levelsMin2StarTime = 20;
        levels.levelsReward = 100;
        var mapIcon = Obj("mapiconPrefab");
        mapIcon.AddComponent<SpriteRenderer>();
        // The icon is turned 90 degrees about X before it becomes a prefab.
        mapIcon.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        EngineLoop.MakePrefab(mapIcon);
        // The index order matters: 0 is the zone level, 1 the fuel level and 2 the crate level,
        // which the next line reaches as levels[2].
        levels.levels = new[]
        {
            ZoneLevel(),
            FuelLevel(hud, weapons, cameraObject, mapIcon),
            Level<LevelProtectItem>("level3", "Protect the supply crate", "Keep the crate safe", "Watch the map"),
        };
        // The crate sits at (5, 0, 5) inside the inactive level3, so its SapwnMapIcon is not woken
        // until that level is activated.
        var crate = At(Obj("protectItem", levels.levels[2]), 5, 0, 5);
        crate.AddComponent<SapwnMapIcon>();
        Set(crate.GetComponent<SapwnMapIcon>(), "mapiconPrefab", mapIcon);
    }

    /// <summary>
    /// Makes an inactive root carrying T, with two start positions at x = 10 and x = -10 (z = 5).
    /// It sets empty arrays rather than null for the companion and look-at lists.
    /// </summary>
    static GameObject Level<T>(string name, string startMessage, params string[] tasks) where T : Level, new()
    {
        var level = Obj(name, null, false).AddComponent<T>();
        level.LevelStartMessage = startMessage;
        level.TaskTextMessage = tasks;
        level.playerStartPosition = new[] { At(Obj("playerStartPosition", level.gameObject), 10, 0, 5), At(Obj("playerStartPosition", level.gameObject), -10, 0, 5) }
            .Select(g => g.transform).ToArray();
        level.companions = new GameObject[0];
        level.companionsStartPositions = new GameObject[0];
        level.objectsToLookAtCamera = new Transform[0];
        return level.gameObject;
    }

    /// <summary>Three zone stages: the first counts down at once, the second wins the level when its time is up, the last has no next wall.</summary>
    static GameObject ZoneLevel()
    {
        var level = Level<LevelWaveSystem>("level1", "Survive the shrinking zone", "Stay inside the zone", "Survive until the zone stops");
        Obj("CircleSetting", level).AddComponent<CircleSetting>();
        var pickup = At(Obj("slowShirinkingPickup", level), 3, 0, 3);
        pickup.AddComponent<BoxCollider>();
        pickup.AddComponent<SlowShirinkingPickup>();
        // Arguments are number, scale, seconds and active: stage 1 has scale 3 and 3 s and starts
        // active; stage 2 has scale 1 and 2 s, stage 3 has scale 0.5 and 2 s, and both start
        // inactive.
        var stages = new[] { Stage(level, 1, 3, 3, true), Stage(level, 2, 1, 2, false), Stage(level, 3, 0.5f, 2, false) };
        for (int i = 0; i < 3; i++)
        {
            // Each stage points at the next stage's object; the last gets null.
            stages[i].nextZonWall = i == 2 ? null : stages[i + 1].gameObject;
            // Two positions per stage, 5·i + 5 along X and along Z: stage 1 gets (5,0,0) and
            // (0,0,5), and stage 3 gets (15,0,0) and (0,0,15).
            Set(stages[i], "nextZonePosition", new[] { At(Obj("nextZonePosition", level), 5 * i + 5, 0, 0), At(Obj("nextZonePosition", level), 0, 0, 5 * i + 5) }
                .Select(g => g.transform).ToArray());
        }
        // Only stage 1 counts down without waiting, and it shrinks after 1 second.
        Set(stages[0], "startTimeCountingAutomatic", true);
        Set(stages[0], "timeToShirink", 1f);
        // Only stage 2 wins the level when its time is up.
        Set(stages[1], "winAfterTime", true);
        return level;
    }

    static ChangeCircle Stage(GameObject level, int number, float size, int seconds, bool active)
    {
        // The stage object holds the scale in X and Z, leaving Y at 1.
        var stage = Obj("zoneStage" + number, level, active);
        stage.transform.localScale = new Vector3(size, 1, size);
        var circle = stage.AddComponent<ChangeCircle>();
        // The wall mesh is an inactive sibling under the level, not a child of the stage.
        circle.ZoneWallMeshObject = Obj("zoneWallMesh" + number, level, false);
        Set(circle, "mapImage", Obj("mapImage", stage).AddComponent<SpriteRenderer>());
        Set(circle, "timeBeforeShrinking", seconds);
        return circle;
    }

    /// <summary>14 barrels, of which oilFiller enables 8 to 14, poured in 10 frames each.</summary>
    static GameObject FuelLevel(GameObject hud, GameObject weapons, GameObject cameraObject, GameObject mapIcon)
    {
        var level = Level<LevelTime>("level2", "Refuel the truck", "Carry the barrels to the truck", "Fill the tank");
        var filler = At(Obj("oilFiller", level), 0, 0, 20).AddComponent<oilFiller>();
        // A fill speed of 0.1.
        Set(filler, "fillSpeed", 0.1f);
        // The fire button starts shown and the drop button hidden; each is handed to the filler in
        // a one-element array.
        filler.objectToDeactivate = new[] { Obj("fireButton", hud, true, true) };
        filler.ObjectToActivate = new[] { Obj("dropButton", hud, false, true) };
        Set(filler, "weponControl", weapons);
        Set(filler, "refillButton", Obj("refillButton", hud, false, true));
        var bar = Obj("OilFillBar", hud, false, true);
        Obj("fill", bar, true, true).AddComponent<Image>();
        Set(filler, "OilFillBar", bar);
        var displayer = Obj("oilDisplayer", hud, false, true);
        Set(filler, "oilDisplayer", displayer);
        Set(filler, "BarelsCount", Label("BarelsCount", displayer));
        Set(filler, "animObject", Obj("animObject", cameraObject, false));
        Set(filler, "fillRotation", new Vector3(60, 0, 0));
        // The template barrel has no parent, so it is made active at (0, 0, 10) and gets a
        // Rigidbody before it leaves the scene.
        var prefab = Barrel("OilPrefab", null, mapIcon, 0);
        prefab.AddComponent<Rigidbody>();
        EngineLoop.MakePrefab(prefab);
        filler.OilPrefab = prefab;
        // Fourteen barrels, petrolBox1 to petrolBox14, all under the level; petrolBox3 sits at
        // (12, 0, 10).
        Set(filler, "oilBarel", Enumerable.Range(1, 14).Select(i => Barrel("petrolBox" + i, level, mapIcon, i)).ToArray());
        return level;
    }

    static GameObject Barrel(string name, GameObject parent, GameObject mapIcon, int number)
    {
        // A barrel is active only when it has no parent, so every barrel inside the level starts
        // inactive; x is 4 times the number.
        var barrel = At(Obj(name, parent, parent == null), 4 * number, 0, 10);
        barrel.AddComponent<BoxCollider>();
        Set(barrel.AddComponent<PetrolBoxPickup>(), "mapiconPrefab", mapIcon);
        return barrel;
    }
}
