// The host's part, not a Unity scene file: builds each scene as its Unity scene would, with every
// object, name, tag, layer, child order and Inspector field set before Awake.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene builders run while Host is building, when AwakeTree returns at once, so every field set
/// here, even after AddComponent, is in place before the Awake calls that follow the build.
/// </summary>
public static class Scenes
{
    /// <summary>Registers the three scenes in build order.</summary>
    public static void Register()
    {
        // Registration order is the build order: TitleScreen is index 0, MainScene 1 and Backyard
        // 2 for LoadScene by number.
        Host.Register("TitleScreen", TitleScreen);
        Host.Register("MainScene", MainScene);
        Host.Register("Backyard", Backyard);
    }

    private static void MainScene()
    {
        Level(true);
    }

    private static void Backyard()
    {
        Level(false);
    }

    private static void TitleScreen()
    {
        // Called first, so GameManager and AudioManager are the first roots in every scene.
        Managers();
        // The focus point is at (0, 1, 10) and the camera at (0, 3, 0), so the focus lies 10 ahead
        // along z and 2 below the camera.
        GameObject focus = Make("CameraFocus", null, 0, 1, 10);
        // Add returns the CameraTilt, whose gameObject then gets the Camera.
        Add<CameraTilt>(Make("Main Camera", null, 0, 3, 0), ("cameraFocus", focus.transform)).gameObject.AddComponent<Camera>();

        GameObject canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        TitleScreen title = canvas.AddComponent<TitleScreen>();

        GameObject menu = Make("TitleMenu", canvas);
        // Child order follows these arrays, so the menu's children are Begin, Options, Quit in
        // that order.
        foreach (string entry in new[] { "Begin", "Options", "Quit" })
        {
            Item(menu, entry);
        }

        GameObject files = Make("FileSelect", canvas);
        for (int i = 0; i < 3; i++)
        {
            // index is zero-based, so File1 gets 0 and File3 gets 2; all three point at the same
            // TitleScreen as menu.
            Add<ExampleClass>(Item(files, "File" + (i + 1)), ("menu", title), ("index", i));
        }
        // FileSelect's children end up File1 to File3, Cancel, DeleteFile1 to DeleteFile3, then
        // FileData.
        Item(files, "Cancel");
        for (int i = 0; i < 3; i++)
        {
            Item(files, "DeleteFile" + (i + 1));
        }
        // The text sits on a FileDataText child of FileData, not on FileData itself.
        Text(Make("FileData", files), "FileDataText");

        GameObject options = Make("OptionsMenu", canvas);
        ScreenModeSwitcher screen = options.AddComponent<ScreenModeSwitcher>();
        GameObject music = Item(options, "Music");
        // The BottomControl is added to the Music item itself and its handler hooked to that
        // item's Button, so clicking Music calls OnClickSetVolum.
        music.GetComponent<Button>().onClick.AddListener(music.AddComponent<BottomControl>().OnClickSetVolum);
        Item(options, "Fullscreen").GetComponent<Button>().onClick.AddListener(screen.OnClickFullScreene);
        Item(options, "Windowed").GetComponent<Button>().onClick.AddListener(screen.OnClickWindowing);
        // This Cancel, like the title menu entries, gets no listener in this builder.
        Item(options, "Cancel");

        GameObject confirm = Make("ConfirmDelete", canvas);
        Make("Background", confirm).AddComponent<Image>();
        Item(confirm, "DeleteYes");
        Item(confirm, "DeleteNo");
        // Deactivated after its children exist, so Find and Show pass over the whole dialog until
        // something activates it.
        confirm.SetActive(false);
    }

    /// <summary>MainScene (main) or Backyard: the player, the camera, the world, then the UI.</summary>
    private static void Level(bool main)
    {
        // The GameManager is kept so its UI references can be filled in once the UI exists.
        GameManager manager = Managers();

        GameObject player = Make("Player");
        player.tag = "Player";
        // A 1 by 1 by 1 solid collider standing on the player's position.
        Box<CharacterController>(player, 1, 1, 1, false);
        Animator anim = player.AddComponent<Animator>();
        // Field names are the scripts' own, private ones such as _moveSpeed included, and must
        // match exactly because Add looks them up by reflection.
        PlayerMovement movement = Add<PlayerMovement>(player, ("playerAnimator", anim), ("_moveSpeed", 6), ("_shortJumpSpeed", 12),
            ("_highJumpSpeed", 20), ("_chargeJumpSpeed", 28), ("_fallSpeed", 40));
        PlayerCombat combat = Add<PlayerCombat>(player, ("attackDamage", 1), ("invulnerableWindow", 1.5f), ("defaultStun", 1),
            ("playerAnimator", anim), ("playerMovement", movement));
        Add<PlayerInput>(player, ("playerAnimator", anim));
        PlayerInteract interact = player.AddComponent<PlayerInteract>();
        Add<CheckpointManager>(player, ("checkInterval", 1), ("minHeight", -10));
        player.AddComponent<PlayerAnim>();
        // Both attack ranges are trigger boxes on children at the player's origin, 9 by 9 and 13
        // by 13 across and 2 high.
        combat.detectObject = Box(Make("AttackRange", player), 9, 2, 9, true).gameObject.AddComponent<DetectObject>();
        combat.chargedDetectObject = Box(Make("ChargedAttackRange", player), 13, 2, 13, true).gameObject.AddComponent<DetectObject>();

        GameObject cam = Make("Main Camera");
        Camera camera = cam.AddComponent<Camera>();
        Add<PlayerCamera>(cam, ("ObjectToFollow", player), ("PHI", 1), ("Radius", 10), ("_cameraRotateSpeed", 0.05f));
        movement.MainCamera = cam;

        // The ground is 1 high at y = -1, so its top is at y = 0, where the other objects stand;
        // this piece spans x -30 to 30.
        Box(Make("Ground", null, 0, -1, 0), 60, 1, 60, false).gameObject.tag = "Ground";
        // Centred at x = 47 and 26 wide, this piece spans x 34 to 60, leaving a 4-unit gap from x
        // 30 to 34 between the two grounds.
        Box(Make("Ground", null, 47, -1, 0), 26, 1, 60, false).gameObject.tag = "Ground";
        // The wall spans y -2 to 6 and is marked by layer 6 rather than a tag.
        Box(Make("Wall", null, 0, -2, -6), 6, 8, 1, false).gameObject.layer = 6;
        // MainScene gets 12 carrots and Backyard 5, spaced 4 apart from x = -22, so i = 11 puts
        // MainScene's last one at x = 22.
        for (int i = 0; i < (main ? 12 : 5); i++)
        {
            Add<Carrot>(Box(Make("Carrot_2D (" + i + ")", null, -22 + 4 * i, 0, -20), 1, 1, 1, true).gameObject, ("rotationAngle", 1), ("rotationSpeed", 2));
        }
        // The trigger area spans x 8 to 22 and z -15 to -1 around the enemy's start at (15, 0,
        // -8).
        GameObject area = Box(Make("EnemyArea", null, 15, -2, -8), 14, 4, 14, true).gameObject;
        GameObject enemy = Box(Make(main ? "Enemy" : "Cuddles", null, 15, 0, -8), 1, 1, 1, false).gameObject;
        enemy.tag = "Enemy";
        // The Rigidbody, Animator and HitBox child are created inside the argument list, before
        // EnemyCombat's fields are set; MainScene's enemy has 2 health, Cuddles 5.
        Add<EnemyCombat>(enemy, ("player", player.transform), ("moveArea", area.GetComponent<Collider>()), ("enemyRb", enemy.AddComponent<Rigidbody>()),
            ("anim", enemy.AddComponent<Animator>()), ("hitBox", Box(Make("HitBox", enemy), 9, 2, 9, true).gameObject.AddComponent<DetectPlayer>()),
            ("attackDamage", 1), ("attackSpeed", 1.5f), ("attackDelay", 1), ("movementSpeed", 3), ("maxHealth", main ? 2 : 5));
        // Only Backyard's enemy gets BossCuddles, on the same object as its EnemyCombat; in
        // MainScene boss stays null.
        BossCuddles boss = main ? null : enemy.AddComponent<BossCuddles>();
        GameObject guide = null;
        if (main)
        {
            Box(Make("Finish", null, 25, 0, 10), 1, 2, 1, false).gameObject.tag = "Finish";
            // NPC_ID follows creation order: Neighbour 0, Neighbour2 1, Guide 2, ShopKeeper 3.
            Npc("Neighbour", -10, 8, 0);
            Npc("Neighbour2", -18, 8, 1);
            guide = Npc("Guide", 0, 12, 2);
            // A child of the guide at height 3.5, looked up again by name for GuideProgression
            // below.
            Add<ExclamationPoint>(Make("ExclamationPoint", guide, 0, 3.5f, 0), ("rotationAngle", 1), ("rotationSpeed", 2));
            Npc("ShopKeeper", 10, 12, 3);

            GameObject trap = Box(Make("DamageTrap", null, -15, 0, -5), 3, 1, 3, true).gameObject;
            trap.tag = "Trap";
            // The hitbox child is deactivated as soon as it is added, so the trap starts with its
            // damage area off.
            Add<Damage_Hitbox>(Box(Make("Trap_Hitbox", trap), 3, 2, 3, true).gameObject).gameObject.SetActive(false);
            Add<DamageTrap>(trap, ("_trapRenderer", trap.AddComponent<Renderer>()), ("_colorIdle", new Color(0.5f, 0.5f, 0.5f)),
                ("_colorAlert", new Color(1, 1, 0)), ("_colorAttack", new Color(1, 0, 0)));
            Box(Make("SlowTrap", null, -5, 0, -5), 3, 1, 3, true).gameObject.AddComponent<SlowTrap>();
            GameObject doorButton = Box(Make("DoorButton", null, 5, 0, -5), 2, 0.5f, 2, true).gameObject;
            // The door is an otherwise empty object with only an Animator at z = -9; the button's
            // colour is set through its own Renderer's material.
            Add<TutorialButton>(doorButton, ("_theDoor", Make("Door", null, 5, 0, -9).AddComponent<Animator>()),
                ("_buttonMat", doorButton.AddComponent<Renderer>().material), ("_pressed", new Color(0, 1, 0)), ("_primed", new Color(1, 1, 0)));
        }
        else
        {
            // Only Backyard gets ToggleAbilities, with both jump and attack switched on.
            Add<ToggleAbilities>(Make("ToggleAbilities"), ("toggleJump", true), ("toggleAttack", true));
        }

        GameObject canvas = Make("Canvas");
        Canvas canvasComponent = canvas.AddComponent<Canvas>();
        GameObject templates = Make("Templates", canvas);
        // Templates is inactive, so the HealthIcon under it is never listed by Show or returned by
        // Find; it reaches HealthDisplay only as healthObject.
        templates.SetActive(false);
        Sprite full = Resources.Load<Sprite>("UI/CarrotFull");
        // Made directly with RectTransform and Image rather than through Make, so its position is
        // left at the default.
        GameObject icon = new GameObject("HealthIcon", typeof(RectTransform), typeof(Image));
        icon.transform.parent = templates.transform;
        icon.GetComponent<Image>().sprite = full;

        PauseManager pause = Make("PauseMenu", canvas).AddComponent<PauseManager>();
        foreach (string entry in new[] { "PausedResume", "PausedTotals", "PausedOptions", "PausedQuit" })
        {
            Item(pause.gameObject, entry);
        }
        GameObject confirm = Make("PausedConfirmQuit", pause.gameObject);
        confirm.AddComponent<Image>();
        // The empty name puts the label's text on ConfirmLabel itself.
        Text(Make("ConfirmLabel", confirm), "").text = "SAVE BEFORE QUITTING?";
        foreach (string choice in new[] { "SaveAndExit", "ExitNoSave", "Back" })
        {
            // These choices carry only an Image and no Button, so the click command reports them
            // as having no active button.
            Make(choice, confirm).AddComponent<Image>();
        }

        pause.totals = Add<TotalsManager>(Make("Totals", canvas), ("pause", pause));
        foreach (string row in new[] { "TotalsGoldCarrots", "TotalsCarrots", "TotalsCabbage" })
        {
            GameObject r = Make(row, pause.totals.gameObject);
            r.AddComponent<Image>();
            // Each row ends up with two NumberCounter components: the first draws with GotTens and
            // GotOnes, the second with MapTens and MapOnes.
            Counter(r, 99, "Got");
            Counter(r, 99, "Map");
        }
        Make("Back", pause.totals.gameObject).AddComponent<Image>();

        pause.options = Add<OptionsManager>(Make("Options", canvas), ("pause", pause));
        foreach (string entry in new[] { "OptionsVolume", "OptionsFullscreen", "OptionsWindowing" })
        {
            Item(pause.options.gameObject, entry);
        }
        Make("Back", pause.options.gameObject).AddComponent<Image>();

        HealthDisplay health = Add<HealthDisplay>(Make("Health", canvas), ("carrotFull", full), ("carrotEmpty", Resources.Load<Sprite>("UI/CarrotEmpty")),
            ("healthObject", icon), ("carrotIcons", new List<Image>()));
        Make("HealthBack", health.gameObject).AddComponent<Image>();

        GameObject messages = Make("MessageBox", canvas);
        // The message text is a TextMeshProUGUI on the MessageText child, and the messages come
        // from Data/messages.json.
        MesgBox box = Add<MesgBox>(messages, ("json", Data("messages.json")), ("mesgBox", Text(Make("MessageText", messages), "")),
            ("characterIcon", Make("CharacterIcon", messages).AddComponent<Image>()));

        // boughtItems starts as four zeros.
        ShopManager shop = Add<ShopManager>(Make("Shop", canvas), ("healthDisplay", health), ("player", player), ("mesg", box),
            ("shopjson", Data("shop.json")), ("boughtItems", new int[4]));
        Text(Make("ShopStock", shop.gameObject), "ShopStockText");
        Make("ShopIconImg", Make("ShopIcon", shop.gameObject)).AddComponent<Image>();
        // Unlike the rows around it, the description text goes on a ShopItemDesc child straight
        // under Shop.
        Text(shop.gameObject, "ShopItemDesc");
        Text(Make("ShopPrice", shop.gameObject), "ShopPriceText");
        Text(Make("ShopItem", shop.gameObject), "ShopItemText");
        Make("ShopArrowL", shop.gameObject).AddComponent<Image>();
        Make("ShopArrowR", shop.gameObject).AddComponent<Image>();

        GameObject carrots = Make("CarrotCounter", canvas);
        // The empty prefix names the digit images plain Tens and Ones.
        CarrotCounter carrotCounter = Add<CarrotCounter>(carrots, ("counter", Counter(carrots, 99, "")), ("healthDisplay", health));

        GameObject prompt = Make("ButtonPrompt", canvas);
        prompt.AddComponent<Image>();
        // pics holds Prompts/0 to Prompts/17.
        ButtonPrompt button = Add<ButtonPrompt>(prompt, ("cam", camera), ("imageCanvas", canvasComponent),
            ("pics", Sprites("Prompts/", 18)));

        if (main)
        {
            // Transform.Find takes the ExclamationPoint child made with the guide above.
            Add<GuideProgression>(guide, ("exclamationPoint", guide.transform.Find("ExclamationPoint").gameObject),
                ("box", box), ("button", button), ("startMessageIndex", 7), ("objectives", new List<Objective>()));
        }
        else
        {
            GameObject bossHealth = Make("BossHealth", canvas);
            // A maximum of 5, matching the maxHealth given to Cuddles above.
            Counter(bossHealth, 5, "");
            manager.BossHealthUI = Add<BossHealthCounter>(bossHealth, ("boss", boss));
        }

        // Set last, once every UI object exists; the build is still running, so these are also in
        // place before Awake.
        manager.pauseUI = pause;
        manager.LifeUI = health;
        manager.CarrotUI = carrotCounter;
        combat.healthDisplay = health;
        combat.mesgBox = box;
        interact.shopUI = shop;
    }

    private static GameManager Managers()
    {
        // maps.json is read from disk here, so a missing data file stops the scene build with an
        // exception.
        GameManager manager = Add<GameManager>(Make("GameManager"), ("mapsjson", Data("maps.json")));
        GameObject audio = Make("AudioManager");
        // Each sound gets its own child under AudioManager, named after it, holding its
        // AudioSource.
        Add<AudioManager>(audio, ("musicSource", Source(audio, "MusicSource")), ("attackSource", Source(audio, "AttackSource")),
            ("walkSource", Source(audio, "WalkSource")), ("jumpSource", Source(audio, "JumpSource")), ("chargedAttackSource", Source(audio, "ChargedAttackSource")));
        return manager;
    }

    private static AudioSource Source(GameObject audio, string name)
    {
        return Make(name, audio).AddComponent<AudioSource>();
    }

    private static GameObject Npc(string name, float x, float z, int id)
    {
        GameObject npc = Make(name, null, x, 0, z);
        npc.tag = "npc";
        npc.AddComponent<NPCScript>().NPC_ID = id;
        return npc;
    }

    /// <summary>A NumberCounter on go, drawing with two digit images named prefix + "Tens" and "Ones".</summary>
    private static NumberCounter Counter(GameObject go, int max, string prefix)
    {
        // With prefix "Got", the images are children named GotTens and GotOnes, and texData holds
        // Digits/0 to Digits/9.
        return Add<NumberCounter>(go, ("maxValue", max), ("digit_tens", Make(prefix + "Tens", go).AddComponent<Image>()),
            ("digit_ones", Make(prefix + "Ones", go).AddComponent<Image>()),
            ("texData", Sprites("Digits/", 10)));
    }

    /// <summary>The sprites folder + "0" to folder + (count - 1).</summary>
    private static Sprite[] Sprites(string folder, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            // Each entry is whatever Resources.Load gives for the folder plus the index, such as
            // "Digits/3".
            sprites[i] = Resources.Load<Sprite>(folder + i);
        }
        return sprites;
    }

    private static TextAsset Data(string file)
    {
        // Looked up in a Data folder beside the running program rather than the working directory;
        // a missing file makes ReadAllText throw.
        return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)));
    }

    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // A null parent makes a root; the position is local to the parent, or the world position
        // for a root.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>A menu entry: an Image and a Button.</summary>
    private static GameObject Item(GameObject parent, string name)
    {
        // No position is set, so it keeps the default; siblings are ordered by the order of these
        // calls.
        GameObject item = new GameObject(name, typeof(Image), typeof(Button));
        item.transform.parent = parent.transform;
        return item;
    }

    /// <summary>Text on a new child named name, or on go itself when name is empty.</summary>
    private static TextMeshProUGUI Text(GameObject go, string name)
    {
        return (name == "" ? go : Make(name, go)).AddComponent<TextMeshProUGUI>();
    }

    /// <summary>A box collider, size about a centre raised by half its height so the object stands on its position.</summary>
    private static Collider Box(GameObject go, float x, float y, float z, bool trigger)
    {
        return Box<Collider>(go, x, y, z, trigger);
    }

    private static T Box<T>(GameObject go, float x, float y, float z, bool trigger) where T : Collider
    {
        T c = go.AddComponent<T>();
        c.size = new Vector3(x, y, z);
        // Box(go, 60, 1, 60, false) gives size (60, 1, 60) and centre (0, 0.5, 0), so the box runs
        // from the object's y up to y + 1.
        c.center = new Vector3(0, y / 2, 0);
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>Adds T and sets its fields as the Inspector would, private serialized ones too.</summary>
    private static T Add<T>(GameObject go, params (string name, object value)[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        foreach ((string name, object value) in fields)
        {
            FieldInfo f = null;
            // GetField with NonPublic does not return private fields declared on a base class, so
            // the loop climbs from T through its base types; a name no type declares runs t to
            // null and throws NullReferenceException.
            for (Type t = typeof(T); f == null; t = t.BaseType)
            {
                f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            // Primitive fields get the value converted, so 6 given for a float field becomes 6f;
            // anything else, such as a Color or a List, must already fit the field's type or
            // SetValue throws ArgumentException.
            f.SetValue(c, f.FieldType.IsPrimitive ? Convert.ChangeType(value, f.FieldType) : value);
        }
        return c;
    }
}
