// The engine's part of the game: its three scenes, built in code as the engine's scene files held
// them. Art is blank: sprites and sounds are names only.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Set by Room and read by Pickup and Zone, so Room must run first in House and Garden. Menu
    /// uses neither. After a load the values point at destroyed objects until Room runs again.
    /// </summary>
    static GameObject prefabs, symbol;

    /// <summary>
    /// The fade animator made here goes to the menu script on the Start label. The menu builds no
    /// Room, so it makes no player or prompt symbol.
    /// </summary>
    public static void Menu()
    {
        Game.Scene = "menu";
        Animator fade = Fade();
        Transform canvas = Make("Canvas").transform;
        GameObject start = Label("menu", canvas, "Start").gameObject;
        menu menu = start.AddComponent<menu>();
        // Must match a name registered in Game.Start, or the load only logs an error.
        menu.leveltoLoad = "house";
        menu.anim = fade;
        start.AddComponent<moveToBottom>();
        Label("title", canvas, "A small adventure");
    }

    public static void House()
    {
        // Two start points: child "0" at the origin and child "1" at (3, 0, -3), both under
        // startplaces.
        Room("house", new Vector3(0, 0, 0), new Vector3(3, 0, -3));
        Make("intro").AddComponent<finalStart>().text = "Where am I? A key lies ahead, the door is behind it.";
        // Key is the name that the chest and the garden gate give as lockedSearcher.
        Pickup("key", 0, 3);
        Pickup("coin", 0, -3);
        readNote note = Zone<readNote>("note", -3, 0);
        note.text = new TextAsset("The lock in the garden opens to 4 2.");
        note.image = new Sprite { name = "paper" };
        note.MyClippy = new AudioClip { name = "rustle" };
        Zone<talkAbout>("cat", 3, 0).textAsset = "Meow. The chest wants a key.";
        Zone<basicInteraction>("bench", -3, 3);
        Zone<diologueswitcher>("rug", -3, -3).text = "A dusty rug.";
        conditioned chest = Zone<conditioned>("chest", 3, 3);
        chest.locked = true;
        chest.lockedSearcher = "key";
        // The gem label is made inactive and added to turnOnners. AddComponent had filled that
        // field with an empty list.
        chest.turnOnners.Add(Label("gem", null, "A gem glitters in the chest.", false).gameObject);
        Zone<DoorTrans>("frontDoor", 0, 6).level = "garden";
    }

    public static void Garden()
    {
        Room("garden", new Vector3(0, 0, 0));
        DoorTrans gate = Zone<DoorTrans>("gate", 0, -3);
        gate.locked = true;
        gate.lockedSearcher = "key";
        gate.DestroyOnInt = true;
        gate.level = "house";
        gate.Where = 1;
        GameObject cutscene = Make("cutscene");
        cutscene.AddComponent<AudioSource>().clip = new AudioClip { name = "fanfare" };
        cutscene.AddComponent<cutscene>().levelToLoad = "menu";
        // The trigger zone starts inactive, so it gets no trigger messages or updates until
        // something activates it; close.finalColl points at it.
        startCutscene trigger = Zone<startCutscene>("cutsceneTrigger", 3, 3, false);
        trigger.anim = cutscene.AddComponent<Animator>();

        // The panel named combination hangs under lockCanvas and holds the numbers and close
        // objects; StartCombi on lockZone gets it as Combo.
        GameObject panel = Make("combination", Make("lockCanvas").transform);
        Transform numbers = Make("numbers", panel.transform).transform;
        shotComDown close = Make("close", panel.transform).AddComponent<shotComDown>();
        close.gameObject.AddComponent<Image>();
        close.downer = panel;
        close.isFinal = true;
        close.finalColl = trigger.gameObject;
        // Of the two lights, the locked one starts shown and the unlocked one hidden.
        close.lockedEffect = Label("lockLight", null, "The lock glows red.").gameObject;
        close.unlockedEffect = Label("openLight", null, "The lock glows green.", false).gameObject;
        combinationCtrl combination = panel.AddComponent<combinationCtrl>();
        // The digits are given 4 then 2, the numbers the house's note names, and close comes last
        // in the list.
        combination.interactiveObj = new[] { Digit(numbers, "digit1", 4), Digit(numbers, "digit2", 2), close.gameObject };
        combination.solvedObject = Label("solvedSign", null, "Click! The gate now leads out.", false).gameObject;
        combination.changeScene = true;
        combination.changeSceneTo = "menu";
        combination.transitionDoor = gate;
        Zone<StartCombi>("lockZone", 3, 0).Combo = panel;
    }

    /// <summary>What every room holds: MainCanvas unless one was carried over, the fade, the start
    /// points, the player, the camera and an inactive holder for prefabs.</summary>
    static void Room(string scene, params Vector3[] starts)
    {
        Game.Scene = scene;
        // Find sees only active objects, so a MainCanvas kept from an earlier room is reused only
        // while it is active; otherwise a second one is built.
        if (!GameObject.Find("MainCanvas"))
        {
            MainCanvas();
        }
        // A fresh fade in each room, since a load destroys the old one along with every root that
        // is not kept.
        Fade();
        Transform startplaces = Make("startplaces").transform;
        for (int i = 0; i < starts.Length; i++)
        {
            // Start points are named by their index in starts.
            Make(i.ToString(), startplaces).transform.position = starts[i];
        }

        // Named controller, the name Game.Screen looks for; it starts at (0, 0, -6) in every room.
        GameObject player = Make("controller", null, 0, -6);
        player.AddComponent<CharacterController>();
        CharCtrl ctrl = player.AddComponent<CharCtrl>();
        ctrl.speed = 5;
        ctrl.rotater = Make("Rotater", player.transform);
        ctrl.AnimHolder = Make("prota", ctrl.rotater.transform);
        ctrl.ChosenColor = new Color(1, 1, 0);
        ctrl.NotChosenColor = Color.grey;
        ctrl.AnimHolder.AddComponent<Animator>();
        ctrl.AnimHolder.AddComponent<pickupper>();
        ctrl.AnimHolder.AddComponent<AudioSource>();
        ctrl.AnimHolder.AddComponent<feetSound>().clips = new[] { new AudioClip { name = "step1" }, new AudioClip { name = "step2" } };
        Make("camera").AddComponent<Camera>().transform.position = new Vector3(0, 5, -10);

        // The holder is inactive, so its children are never found by Find or FindObjectsOfType and
        // get no Awake or updates. These are the prompt symbol and the pickup icons.
        prefabs = Make("prefabs", null, active: false);
        symbol = Make("symbol", prefabs.transform);
        symbol.AddComponent<Image>().sprite = new Sprite { name = "E-key" };
        symbol.AddComponent<followGUI>();
    }

    /// <summary>fadeCanvas/fade, whose animator the doors, the pause menu and the menu fade with.</summary>
    static Animator Fade() => Make("fade", Make("fadeCanvas").transform).AddComponent<Animator>();

    static void MainCanvas()
    {
        Transform canvas = Make("MainCanvas").transform;
        // StartPlacer, inventoryList and dontDestroy all sit on this canvas, which Room builds
        // only when no active MainCanvas is found.
        canvas.gameObject.AddComponent<StartPlacer>();
        canvas.gameObject.AddComponent<inventoryList>();
        canvas.gameObject.AddComponent<dontDestroy>();
        Transform pause = Make("PauseMenu", canvas).transform;
        pauseElem toMenu = Label("Menu", pause, "Menu").gameObject.AddComponent<pauseElem>();
        toMenu.LoadLevel = true;
        toMenu.leveltoLoad = "menu";
        pauseElem restart = Label("Restart", pause, "Restart").gameObject.AddComponent<pauseElem>();
        restart.LoadLevel = true;
        restart.leveltoLoad = "house";
        Label("Quit", pause, "Quit").gameObject.AddComponent<pauseElem>().Quit = true;
        // Inventory, talk and reader start inactive, with TalkText and reader's Text and Image
        // beneath them.
        Make("Inventory", canvas, active: false);
        Make("interactive", canvas);
        Label("TalkText", Make("talk", canvas, active: false).transform, "");
        Transform reader = Make("reader", canvas, active: false).transform;
        Label("Text", reader, "");
        Make("Image", reader).AddComponent<Image>();
    }

    /// <summary>A trigger zone of 2 x 2 x 2 with its script, linked to the prompt symbol as the
    /// engine's inspector links fields, by name.</summary>
    static T Zone<T>(string name, float x, float z, bool active = true) where T : Component, new()
    {
        // The box is centred on (x, 0, z), so the player at y 0 is inside when within 1 of both x
        // and z. From (0, 0, -6), a zone at z -3 is 3 away and stays outside.
        GameObject zone = Make(name, null, x, z, active);
        zone.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        zone.AddComponent<AudioSource>();
        T script = zone.AddComponent<T>();
        // Each field is set only if T declares a public one of that name; otherwise GetField gives
        // null and ?. skips it. symbol is the one made by the latest Room.
        typeof(T).GetField("mySymbol")?.SetValue(script, symbol);
        typeof(T).GetField("SymbolHere")?.SetValue(script, zone);
        typeof(T).GetField("lockedAud")?.SetValue(script, new AudioClip { name = "rattle" });
        typeof(T).GetField("unLockedAud")?.SetValue(script, new AudioClip { name = "creak" });
        return script;
    }

    static void Pickup(string name, float x, float z)
    {
        // The icon sits under the inactive prefabs holder and carries the item's name in
        // inventoryElem; the zone's pickUp script gets it as adderObject.
        GameObject icon = Make(name + "Icon", prefabs.transform);
        icon.AddComponent<Image>().sprite = new Sprite { name = name };
        icon.AddComponent<inventoryElem>().ObjectName = name;
        Zone<pickUp>(name, x, z).adderObject = icon;
    }

    static GameObject Digit(Transform numbers, string name, int rightNum)
    {
        GameObject digit = Make(name, numbers);
        digit.AddComponent<Image>();
        digit.AddComponent<number>().rightNum = rightNum;
        // Each digit's value label starts at "0".
        Label("value", digit.transform, "0");
        return digit;
    }

    static Text Label(string name, Transform parent, string text, bool active = true)
    {
        Text label = Make(name, parent, active: active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0, bool active = true)
    {
        // The constructor puts the object among the roots, and setting parent then moves it under
        // that parent. Its y is always 0, and active is set last.
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3(x, 0, z);
        made.transform.parent = parent;
        made.SetActive(active);
        return made;
    }
}
