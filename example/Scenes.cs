/*
 * Builds the game's scenes in code: Register pairs each scene index with a builder method for
 * Engine. Each builder creates GameObjects through the private helpers and fills the scripts'
 * public fields with them. Button and toggle listeners are lambdas over script variables that are
 * assigned later in the same builder, which works because a lambda reads its variable only when it
 * fires. Game and Shop each call Catalogue, so each of those scenes gets its own ShopArrays. Find
 * resolves the paths that the host's commands name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The part that Unity's scene files play: builds the game's three scenes in code, with the objects,
/// names, links and inspector values that the scripts look up. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Program loads index 0 itself; indices 1 and 2 are the game and the shop.
        Engine.RegisterScene(0, Loading);
        Engine.RegisterScene(1, Game);
        Engine.RegisterScene(2, Shop);
    }

    // An object by a path as the commands name it: the first name is an active object found by name, the
    // rest are child names.
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // Only the first name goes through GameObject.Find, which looks at active objects; each
        // later name is a child lookup from the one before. The ?. on every step turns a missing
        // name anywhere into a null result, so "Canvas/NoSuchButton" gives null and Program
        // reports it.
        Transform found = GameObject.Find(names[0])?.transform;
        foreach (string name in names.Skip(1))
            found = found?.Find(name);
        return found?.gameObject;
    }

    public static void Loading()
    {
        // This scene has no camera or event system; LoadingScript reaches every object it uses
        // through the fields set here.
        Transform canvas = Make("Canvas").transform;
        Image panel = Picture("LoadingPanel", canvas, "LoadingPanel");
        LoadingScript loading = Make("Loading").AddComponent<LoadingScript>();
        loading.loadingPanel = panel.gameObject;
        // The bar and the text are children of the panel, so deactivating the panel hides them as
        // well.
        loading.loadingTimer = Picture("LoadingTimer", panel.transform, "LoadingBar");
        loading.loadingText = Label("LoadingText", panel.transform, "LOADING");
        loading.loadedSprite = Art("LoadingBarFull");
        loading.loadingRandomText = new[]
        {
            "HOLD LEFT OR RIGHT TO FLY PAST WHAT FALLS", "A SHIELD TAKES ONE HIT FOR YOU",
            "HARD MODE SCORES 1.5 TIMES AS MUCH", "SPEND YOUR POINTS ON HATS IN THE SHOP"
        };
    }

    public static void Game()
    {
        // This camera is the one the player script receives, and MakeCamera tags it MainCamera;
        // the music source rides on it.
        GameObject camera = MakeCamera();
        AudioSource music = camera.AddComponent<AudioSource>();
        Make("EventSystem").AddComponent<EventSystem>();
        GameObject catalogue = Catalogue();
        Transform canvas = Make("Canvas").transform;
        // These start null so that the listeners below can capture the variables; each listener
        // reads its variable when it fires, which is after this builder has assigned it.
        PlayerScript player = null;
        CounterScript counter = null;
        UIManager settings = null;
        AchievementsScript achievements = null;

        // Press names each button's sprite after the button, so every button here shows art of its
        // own name.
        Button play = Press("PlayButton", canvas, () => player.StartGame());
        Button shop = Press("ShopButton", canvas, () => counter.OpenShop());
        Button exit = Press("ExitButton", canvas, () => player.ExitGame());
        Button leaderboard = Press("LeaderboardButton", canvas, () => achievements.ShowLeaderboard());
        Button achievementsButton = Press("AchievementsButton", canvas, () => achievements.ShowAchievements());
        Button settingsButton = Press("SettingsButton", canvas, () => settings.OpenSettings());
        Button pause = Press("PauseButton", canvas, () => counter.PauseGame());
        Button difficulty = Press("DifficultyButton", canvas, () => player.ChangeDifficulty());
        // Pointer down starts the turn; pointer up calls the stop method and then the removed
        // method, in that order.
        Button left = Steering("LeftButton", canvas, () => player.GoLeft(), () => { player.LeftStop(); player.LeftRemoved(); });
        Button right = Steering("RightButton", canvas, () => player.GoRight(), () => { player.RightStop(); player.RightRemoved(); });
        Text score = Label("Score", canvas, "0");
        Text best = Label("BestScore", canvas, "0");
        Image gameOver = Picture("GameOverImage", canvas, "GameOver");
        // The Animator gives the scripts a place to store bools, and Show lists the ones that are
        // on as animating flags.
        gameOver.gameObject.AddComponent<Animator>();
        Image resume = Picture("ResumeCountdown", canvas, "3");
        // The countdown image starts disabled but its object stays active, so Find still reaches
        // it while Show leaves it out.
        resume.enabled = false;
        Image pauseText = Picture("PauseText", canvas, "PAUSED");
        pauseText.gameObject.AddComponent<Animator>();
        Image fade = Picture("FadePanel", canvas, "Fade");
        fade.gameObject.AddComponent<Animator>();
        // The dialog starts inactive, like the settings panel, so Show skips it and its children
        // until a script activates it.
        GameObject dialog = Make("DialogPanel", canvas, false);
        Label("Title", dialog.transform);
        Label("Description", dialog.transform);
        Press("OkButton", dialog.transform, () => player.HideDialogPanel());

        GameObject panel = Make("SettingsPanel", canvas, false);
        // Each toggle listener ignores the new on value and calls a settings method that takes no
        // arguments.
        Toggle automatic = Switch("AutomaticBackgroundToggle", panel.transform, on => settings.ShowBackgroundSelector());
        Toggle particles = Switch("ParticlesToggle", panel.transform, on => settings.ManageParticles());
        Toggle musicToggle = Switch("MusicToggle", panel.transform, on => settings.ManageBackgroundMusic());
        GameObject arrows = Make("ArrowsPanel", panel.transform, false);
        Button leftArrow = Press("LeftArrow", arrows.transform, () => settings.PreviousBackground());
        Button rightArrow = Press("RightArrow", arrows.transform, () => settings.NextBackground());
        Image preview = Picture("BackgroundPreview", arrows.transform, null);
        Press("CloseSettingsButton", panel.transform, () => settings.CloseSettings());

        // Settings is created after the toggles and arrows that call it; their listeners look it
        // up only when they fire.
        settings = Make("Settings").AddComponent<UIManager>();
        GameObject skyObject = Make("Sky");
        skyObject.AddComponent<Renderer>();
        SkyScript sky = skyObject.AddComponent<SkyScript>();
        // Each of the three names gives one material and one sprite, in the same order, so index i
        // in both arrays is the same sky.
        string[] skies = { "DAY SKY", "DUSK SKY", "CLOUDY SKY" };
        sky.skyMaterials = skies.Select(n => new Material { name = n }).ToArray();
        sky.skyOneSprites = skies.Select(Art).ToArray();
        sky.audioClips = new[] { new AudioClip { name = "Music1" }, new AudioClip { name = "Music2" } };
        sky.fadePanel = fade;
        sky.previsualizerBackground = preview;
        sky.shopArray = catalogue.GetComponent<ShopArrays>();
        // The sky starts on material 0, DAY SKY, and the music on clip 0, Music1.
        skyObject.GetComponent<Renderer>().sharedMaterial = sky.skyMaterials[0];
        music.clip = sky.audioClips[0];
        music.Play();

        // The player starts at (0, -8), five units above the Counter's strip at y = -13.
        GameObject guy = Make("RandomFlyingGuy", 0, -8);
        player = guy.AddComponent<PlayerScript>();
        AdsScript ads = guy.AddComponent<AdsScript>();
        ads.bannerId = "banner";
        ads.interstitialId = "interstitial";
        achievements = guy.AddComponent<AchievementsScript>();
        achievements.leaderboardId = "best-scores";
        guy.AddComponent<Rigidbody2D>();
        // This is a 3 by 3 solid box, not a trigger, unlike the boxes of the Counter, the walls
        // and the falling things.
        Box(guy, 3, 3, false);
        guy.AddComponent<AudioSource>();
        // The shield child sits on the player's centre with Shield1 art. firstShieldSprite is a
        // separate Sprite of the same name, because Art makes a new one on each call.
        GameObject shield = Figure("Shield", guy.transform, "Shield1", 0, 0);
        shield.AddComponent<Animator>();
        Figure("Hat", guy.transform, null, 0, 1.5f);
        Figure("Body", guy.transform, null, 0, 0);
        Figure("Head", guy.transform, null, 0, 1);
        // The wings start 1.5 units to either side of the body; GetPlayerParts later replaces
        // their y with the catalogue's wingsOffset for the equipped wings.
        Figure("LeftWing", guy.transform, null, -1.5f, 0);
        Figure("RightWing", guy.transform, null, 1.5f, 0);
        player.camera = camera;
        player.maxSpeed = 25;
        player.difficultyToggle = difficulty.image;
        player.easySprite = Art("EASY");
        player.difficultSprite = Art("HARD");
        player.easyTransform = Picture("EasyMarker", canvas, "EasyMarker").gameObject;
        player.x3Sprite = Art("X3");
        player.scoreCooldownSprite = Picture("ScoreCooldown", canvas, "X2");
        player.shieldSprite = Picture("ShieldIcon", canvas, "ShieldIcon");
        player.firstShieldSprite = Art("Shield1");
        player.playerShield = shield;
        player.playButton = play;
        player.shopButton = shop;
        player.exitButton = exit;
        // The two gPlay buttons are the leaderboard button and the achievements button.
        player.gPlayButton = leaderboard;
        player.gPlayButtonTwo = achievementsButton;
        player.leftButton = left;
        player.rightButton = right;
        player.pauseButton = pause;
        player.settingsButton = settingsButton;
        player.highScoreText = best;
        player.bestScoreFrame = Picture("BestScoreFrame", canvas, "BestScoreFrame");
        player.bestScoreText = Picture("BestScoreLabel", canvas, "BEST");
        player.score = score;
        player.gameOverImage = gameOver;
        player.skyGameObject = skyObject;
        // One catalogue object serves as both handleEvent and arraysContainer.
        player.handleEvent = catalogue;
        player.arraysContainer = catalogue;
        player.dialogPanel = dialog;
        // Index 0 is the Multiplier sound and index 1 is ShieldUp.
        player.fxSounds = new[] { new AudioClip { name = "Multiplier" }, new AudioClip { name = "ShieldUp" } };

        // The Counter is a trigger strip 42 wide and 2 tall at y = -13, so it spans x = -21 to 21,
        // the width MakeCamera fits on screen.
        counter = Box(Make("Counter", 0, -13), 42, 2, true).AddComponent<CounterScript>();
        counter.score = score;
        counter.highScore = best;
        counter.resumeText = resume;
        // The countdown art is in the order 3, 2, 1, GO.
        counter.resumeTextNumbers = new[] { "3", "2", "1", "GO" }.Select(Art).ToArray();
        counter.pauseButton = pause;
        counter.pauseText = pauseText;

        SpawnScript spawner = Make("Spawner").AddComponent<SpawnScript>();
        // This gives nine points at x = -20 + 5i, from -20 through -15 up to 20, all at y = 39.
        spawner.spawnPoints = Enumerable.Range(0, 9).Select(i => Make("SpawnPoint", -20 + 5 * i, 39).transform).ToArray();
        spawner.cooldown = 1.5f;
        // The Prefabs root is inactive, so the templates under it stay out of the active objects;
        // the null literal selects the Transform overload of Make.
        Transform prefabs = Make("Prefabs", null, false).transform;
        GameObject particle = Figure("Particle", prefabs, null, 0, 0);
        GameObject meteor = Falling("Meteor", prefabs);
        // GetChild(0) is the spinning figure that Falling makes, so the trail rides the part that
        // turns.
        MeteorParticles trail = meteor.transform.GetChild(0).gameObject.AddComponent<MeteorParticles>();
        trail.particle = particle;
        // These are the sprites Spark1 through Spark8.
        trail.particles = Enumerable.Range(1, 8).Select(i => Art("Spark" + i)).ToArray();
        trail.speed = 5;
        // The falling things are in the order Duck, Meteor, Anvil, Alien, and the specials are
        // Shield and ScoreMultiplier.
        spawner.spawnObjects = new[] { Falling("Duck", prefabs), meteor, Falling("Anvil", prefabs), Falling("Alien", prefabs) };
        spawner.specialObjects = new[] { Falling("Shield", prefabs), Falling("ScoreMultiplier", prefabs) };

        // The walls stand at x = -24 and 24 and are 2 wide, so their inner faces are at -23 and
        // 23, just outside the 42-unit field. Both are triggers 200 tall and are tagged
        // GameController before they go into extremes.
        GameObject[] walls = { Box(Make("LeftWall", -24, 0), 2, 200, true), Box(Make("RightWall", 24, 0), 2, 200, true) };
        foreach (GameObject wall in walls)
            wall.tag = "GameController";
        player.extremes = walls;

        // Settings is wired last, once the player and the sky exist.
        settings.player = guy;
        settings.settingsPanel = panel;
        settings.automaticBackgroundToggle = automatic;
        settings.automaticBackgroundPanel = arrows;
        settings.leftArrow = leftArrow;
        settings.rightArrow = rightArrow;
        settings.previsualizerBackground = preview.gameObject;
        settings.particlesToggle = particles;
        settings.backgroundMusicToggle = musicToggle;
        settings.skyScript = sky;
        settings.playerScript = player;
    }

    public static void Shop()
    {
        // Scene 2 builds its own camera, event system and catalogue, the same way the game scene
        // does.
        MakeCamera();
        GameObject events = Make("EventSystem");
        events.AddComponent<EventSystem>();
        Catalogue();
        Transform canvas = Make("Canvas").transform;
        GameObject shopObject = Make("Shop");
        ShopScript shop = shopObject.AddComponent<ShopScript>();
        shopObject.AddComponent<AchievementsScript>().leaderboardId = "best-scores";
        // The shop gets the event system's GameObject, not the component.
        shop.eventSystem = events;

        // The main menu panel starts active. Each of the four section panels starts inactive and
        // holds an active content child.
        shop.mainMenuPanel = Make("MainMenuPanel", canvas);
        Press("BackgroundButton", shop.mainMenuPanel.transform, shop.OpenBackground);
        Press("CharacterButton", shop.mainMenuPanel.transform, shop.OpenCharacter);
        Press("HatsButton", shop.mainMenuPanel.transform, shop.OpenHats);
        Press("UpgradeButton", shop.mainMenuPanel.transform, shop.OpenUpgrade);
        shop.backgroundPanel = Make("BackgroundPanel", canvas, false);
        shop.backgroundContentPanel = Make("BackgroundContent", shop.backgroundPanel.transform).transform;
        shop.characterPanel = Make("CharacterPanel", canvas, false);
        shop.characterContentPanel = Make("CharacterContent", shop.characterPanel.transform).transform;
        shop.hatsPanel = Make("HatsPanel", canvas, false);
        shop.hatsContentPanel = Make("HatsContent", shop.hatsPanel.transform).transform;
        shop.upgradePanel = Make("UpgradePanel", canvas, false);
        shop.upgradeContentPanel = Make("UpgradeContent", shop.upgradePanel.transform).transform;

        shop.cross = Art("Cross");
        shop.returnArrow = Art("ReturnArrow");
        // The action button starts with the cross sprite assigned just above.
        shop.actionButton = Press("ActionButton", canvas, shop.ActionButtonFunction);
        shop.actionButton.image.sprite = shop.cross;
        shop.topBarText = Label("TopBar", canvas, "SHOP");
        shop.infoButton = Press("InfoButton", canvas, shop.ManageInfoPanel).gameObject;
        // The info button starts hidden, and the info panel's Animator starts disabled.
        shop.infoButton.SetActive(false);
        shop.infoPanel = Picture("InfoPanel", canvas, "InfoPanel").gameObject;
        shop.infoPanel.AddComponent<Animator>().enabled = false;
        Label("Text", shop.infoPanel.transform);

        // Templates is inactive, so the four rows built under it are not shown.
        Transform templates = Make("Templates", canvas, false).transform;
        shop.mainObject = Row("HatRow", templates, shop.ShowPrevisualizer, () => shop.BuyCharacterObjects(0), () => shop.EquipCharacterObjects(0));
        shop.mainBackground = Row("BackgroundRow", templates, shop.PrevBackgrounds, () => shop.BuyBackground(0), null);
        // Press skips a null action, so the upgrade row's icon and equip buttons get no listener
        // and the background row's equip button gets none.
        shop.mainUpgrade = Row("UpgradeRow", templates, null, () => shop.BuyUpgrade(0), null);
        shop.mainParts = Row("PartRow", templates, shop.PrevPlayerParts, shop.BuyPlayerParts, shop.EquipParts);

        shop.previsualizerPanel = Picture("PreviewPanel", canvas, null).gameObject;
        shop.previsualizerPanel.SetActive(false);
        Label("Title", shop.previsualizerPanel.transform);
        Press("ClosePreviewButton", shop.previsualizerPanel.transform, shop.HidePrevisualizer);
        // The preview player has no parent and starts inactive. It has the same part names as the
        // game's player, but no shield.
        shop.player = Make("PreviewPlayer", null, false);
        Figure("Hat", shop.player.transform, null, 0, 1.5f);
        Figure("LeftWing", shop.player.transform, null, -1.5f, 0);
        Figure("RightWing", shop.player.transform, null, 1.5f, 0);
        Figure("Body", shop.player.transform, null, 0, 0);
        Figure("Head", shop.player.transform, null, 0, 1);

        // The dialog starts inactive. Its GenericDialog holds a title, a text, an inactive
        // YesNoPanel and an active AcceptPanel whose button calls HideDialog.
        shop.genericDialogPanel = Make("DialogPanel", canvas, false);
        Transform generic = Make("GenericDialog", shop.genericDialogPanel.transform).transform;
        Label("Title", generic);
        Label("Text", generic);
        Make("YesNoPanel", generic, false);
        Press("AcceptButton", Make("AcceptPanel", generic).transform, shop.HideDialog);
        shop.totalScoreText = Label("TotalScore", canvas, "0");

        // Colour channels run from 0 to 1; blackColor is the only colour here with alpha below 1,
        // at 0.8.
        shop.objectColor = new Color(0.9f, 0.9f, 0.9f);
        shop.equipedColor = new Color(0.6f, 1, 0.6f);
        shop.aviableColor = new Color(1, 1, 1);
        shop.textColor = new Color(0.1f, 0.1f, 0.1f);
        shop.blackColor = new Color(0, 0, 0, 0.8f);
        shop.whiteColor = new Color(1, 1, 1);

        // The backdrop sits at the world origin with its own material, and TryBackground gets a
        // scroll speed of 0.05 for it.
        GameObject backdrop = Figure("Backdrop", null, "ShopBackdrop", 0, 0);
        backdrop.GetComponent<SpriteRenderer>().sharedMaterial = new Material { name = "ShopBackdrop" };
        backdrop.AddComponent<TryBackground>().scrollSpeed = 0.05f;
    }

    /// <summary>
    /// The shop's catalogue, which the game scene reads too.
    /// </summary>
    public static GameObject Catalogue()
    {
        // Each call makes a fresh container, so the game scene and the shop scene hold separate
        // ShopArrays filled from the same lists.
        GameObject container = Make("ArraysContainer");
        ShopArrays arrays = container.AddComponent<ShopArrays>();
        // There are twenty-one hats, and index 0, NO HAT, is the only one owned at first.
        arrays.objectsName = new[]
        {
            "NO HAT", "CAP", "TOP HAT", "BOWLER", "BERET", "COWBOY HAT", "CROWN", "CHEF HAT", "HELMET", "SOMBRERO", "FEZ",
            "PARTY HAT", "BEANIE", "WIZARD HAT", "PIRATE HAT", "VIKING HELMET", "HALO", "BUNNY EARS", "PROPELLER CAP",
            "DEVIL HORNS", "MACHO HAT"
        };
        int hats = arrays.objectsName.Length;
        arrays.objectsSprite = arrays.objectsName.Select(Art).ToArray();
        // The price is five points per index, so CAP costs 5, CROWN (index 6) costs 30 and MACHO
        // HAT (index 20) costs 100.
        arrays.objectsPrice = Enumerable.Range(0, hats).Select(i => i * 5).ToArray();
        // A new bool array is all false, so every price type here is false; likewise every upgrade
        // type below is 0.
        arrays.objectsPriceType = new bool[hats];
        arrays.objectsOwned = Enumerable.Range(0, hats).Select(i => i == 0).ToArray();
        // 19 comes with DevilOwned and 20 with owning 8, 9 and 15.
        arrays.objectsType = Enumerable.Range(0, hats).Select(i => i >= 19 ? 1 : 0).ToArray();

        // There are three backgrounds, costing 100, 150 and 200, and none is owned at first.
        arrays.backgroundsName = new[] { "NIGHT SKY", "SUNSET SKY", "SPACE SKY" };
        arrays.backgroundsSprite = arrays.backgroundsName.Select(Art).ToArray();
        arrays.backgroundsTexture = arrays.backgroundsName.Select(n => new Material { name = n }).ToArray();
        arrays.backgroundsPrice = new[] { 100, 150, 200 };
        arrays.backgroundsPriceType = new bool[3];
        arrays.backgroundsOwned = new bool[3];

        arrays.upgradesName = new[] { "X3 MULTIPLIER", "7 SECONDS MULTIPLIER", "9 SECONDS MULTIPLIER" };
        arrays.upgradesSprite = arrays.upgradesName.Select(Art).ToArray();
        // Prices follow the names in order: X3 MULTIPLIER costs 150, the 7-second multiplier 100
        // and the 9-second one 200.
        arrays.upgradesPrice = new[] { 150, 100, 200 };
        arrays.upgradesPriceType = new bool[3];
        arrays.upgradesType = new int[3];
        arrays.upgradesOwned = new bool[3];

        // The part types are 0 for the two wings, 1 for the bodies and 2 for the heads. The free
        // owned parts 0, 2 and 3 are the indices GetPlayerParts falls back on for wings, body and
        // head.
        arrays.playerPartsName = new[] { "FEATHER WINGS", "BAT WINGS", "PLAIN BODY", "PLAIN HEAD", "ROBOT BODY", "ROBOT HEAD" };
        arrays.playerPartsSprite = arrays.playerPartsName.Select(Art).ToArray();
        // Each part's right-hand art is its name plus " RIGHT", such as "BAT WINGS RIGHT";
        // GetPlayerParts uses it for the right wing.
        arrays.playerPartsRightSprite = arrays.playerPartsName.Select(n => Art(n + " RIGHT")).ToArray();
        arrays.playerPartsPrice = new[] { 0, 50, 0, 0, 60, 40 };
        arrays.playerPartsPriceType = new bool[6];
        arrays.playerPartsType = new[] { 0, 0, 1, 2, 1, 2 };
        arrays.playerPartsOwned = new[] { true, false, true, true, false, false };
        // GetPlayerParts reads only y: feather wings sit 0.5 up and bat wings 0.8 up, and the body
        // and head entries are 0.
        arrays.wingsOffset = new[] { new Vector2(0, 0.5f), new Vector2(0, 0.8f), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0) };
        return container;
    }

    /// <summary>
    /// The parent is set before the active state, and SetActive(false) hides the object together
    /// with all its children. With no parent the object is a scene root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent);
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// There is no parent, so this world position equals the local position.
    /// </summary>
    static GameObject Make(string name, float x, float y)
    {
        GameObject made = Make(name);
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    static GameObject MakeCamera()
    {
        GameObject made = Make("Main Camera");
        made.transform.position = new Vector3(0, 0, -10);
        made.tag = "MainCamera";
        // The screen's width holds the play field from x = -21 to 21.
        made.AddComponent<Camera>().orthographicSize = 21f * Screen.height / Screen.width;
        return made;
    }

    /// <summary>
    /// Each call makes a new Sprite that has only a name, so two calls with the same name give two
    /// different objects.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent, string sprite)
    {
        Image picture = Make(name, parent).AddComponent<Image>();
        // A null sprite name leaves the image empty rather than making a sprite.
        picture.sprite = sprite == null ? null : Art(sprite);
        return picture;
    }

    static Button Press(string name, Transform parent, UnityAction click)
    {
        // The button sits on a Picture that uses the button's own name as art; a null click adds
        // no listener.
        Button button = Picture(name, parent, name).gameObject.AddComponent<Button>();
        if (click != null)
            button.onClick.AddListener(click);
        return button;
    }

    static Button Steering(string name, Transform parent, UnityAction press, UnityAction release)
    {
        // Presses and releases arrive through the EventTrigger, and the button's onClick gets no
        // listener.
        Button button = Press(name, parent, null);
        EventTrigger trigger = button.gameObject.AddComponent<EventTrigger>();
        trigger.pointerDown.AddListener(press);
        trigger.pointerUp.AddListener(release);
        return button;
    }

    static Toggle Switch(string name, Transform parent, UnityAction<bool> change)
    {
        Toggle toggle = Picture(name, parent, name).gameObject.AddComponent<Toggle>();
        toggle.onValueChanged.AddListener(change);
        return toggle;
    }

    static GameObject Figure(string name, Transform parent, string sprite, float x, float y)
    {
        GameObject figure = Make(name, parent);
        // The position is local to the parent; with a null parent, as for the shop backdrop, it is
        // the world position.
        figure.transform.localPosition = new Vector3(x, y, 0);
        figure.AddComponent<SpriteRenderer>().sprite = sprite == null ? null : Art(sprite);
        return figure;
    }

    /// <summary>
    /// Returns the owner, not the collider, so a call can chain straight into AddComponent, as the
    /// Counter does.
    /// </summary>
    static GameObject Box(GameObject owner, float width, float height, bool trigger)
    {
        Collider2D box = owner.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return owner;
    }

    // A falling parent tagged toDestroy, holding a spinning child tagged with the thing's name.
    static GameObject Falling(string tag, Transform holder)
    {
        GameObject parent = Make(tag, holder);
        parent.tag = "toDestroy";
        // The parent and the child both get ObstaclePhysics, but only the child's rotates, at
        // speed 10.
        parent.AddComponent<ObstaclePhysics>();
        // The child's box is a 3 by 3 trigger, and its art is named after the tag too.
        GameObject child = Box(Figure(tag, parent.transform, tag, 0, 0), 3, 3, true);
        child.tag = tag;
        ObstaclePhysics spin = child.AddComponent<ObstaclePhysics>();
        spin.rotate = true;
        spin.rotateSpeed = 10;
        return parent;
    }

    static GameObject Row(string name, Transform parent, UnityAction preview, UnityAction buy, UnityAction equip)
    {
        // A row is a picture holding an Icon button for the preview, Name and Price labels, a Buy
        // button and an Equip button that starts inactive.
        GameObject row = Picture(name, parent, name).gameObject;
        row.AddComponent<LayoutElement>();
        Press("Icon", row.transform, preview);
        Label("Name", row.transform);
        Label("Price", row.transform);
        Press("BuyButton", row.transform, buy);
        Press("EquipButton", row.transform, equip).gameObject.SetActive(false);
        return row;
    }
}
