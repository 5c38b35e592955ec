// The host's scenes, built in code (no engine scene files): only the objects and names that the
// game's scripts look up, with their events wired as the editor would wire them. Art is blank:
// textures and clips are empty objects with names.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;
using UnityEngine.Video;
using Db = NorneLix.MainConfig.LocalizationDatabases;

/// <summary>
/// Builds each scene from empty GameObjects, every one made by Obj, and wires the UnityEvents as
/// soon as the components exist; positions are world units, with the upper path's top at y 0 and
/// the lower one's at -4.
/// </summary>
public static class Scenes
{
    /// <summary>SoundZone's flags, one a music layer, in the order of the Music object's children.</summary>
    static readonly FieldInfo[] MusicLayers = typeof(SoundZone).GetFields().Where(f => f.FieldType == typeof(bool)).ToArray();

    public static void Register()
    {
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("Level", Level);
    }

    static void MainMenu()
    {
        var canvas = Obj("Canvas");
        var fader = Obj("Fader", canvas);
        fader.Add<Image>(i => i.color = new Color(0, 0, 0, 1));
        fader.Add<JustFadeIn>();
        Text(Obj("Loading", canvas), Db.TextDatabaseMenuEtc, 2).SetActive(false);
        var menu = Obj("Menu", canvas);
        menu.Add<ListSelect>();
        var newGame = Entry(menu, "NewGame", 1);
        // The FadeOutLoadLevel is added to the NewGame entry itself, aimed at "Level", and its
        // StartFadeOut becomes the enter listener.
        newGame.GetComponent<ListItem>().EventOnEnter.AddListener(newGame.Add<FadeOutLoadLevel>(f => f.NameOfScene = "Level").StartFadeOut);
        for (int slot = 1; slot <= 3; slot++)
        {
            // A copy per pass: a for loop has one slot variable shared by all passes, so lambdas
            // capturing it would all see 4, its value after the loop.
            int id = slot;
            var entry = Entry(menu, "Slot" + slot, 7, slot.ToString());
            var events = entry.GetComponent<CustomEvents>();
            entry.GetComponent<ListItem>().EventOnValidate.AddListener(() => events._GetSavegameSlotDataToTMPloc(id));
            entry.GetComponent<ListItem>().EventOnEnter.AddListener(() => events._LoadScene("Level"));
        }
        string[] settings = { "Platform", "Language", "Fullscreen", "Resolution", "Quality", "Music", "Sounds" };
        // Parallel to settings: entry i shows text labels[i] and steps setting i, so Music has
        // text 13 and setting 5, the pair the pause menu also uses.
        int[] labels = { 4, 5, 6, 11, 12, 13, 14 };
        for (int i = 0; i < settings.Length; i++) Setting(menu, settings[i], labels[i], i);
        var exit = Entry(menu, "Exit", 15);
        var exitEvents = exit.GetComponent<CustomEvents>();
        exit.GetComponent<ListItem>().EventOnEnter.AddListener(() => exitEvents._Log("Goodbye"));
        exit.GetComponent<ListItem>().EventOnEnter.AddListener(exitEvents._ExitGame);
    }

    static void Level()
    {
        var gamemode = Obj("Gamemode");
        var mode = gamemode.Add<Gamemode>(g => g.MainAudioMixer = new AudioMixer { name = "MainMixer" });
        gamemode.Add<LevelIntroText>(t => { t.Databaze = Db.TextDatabase; t.TextID = 1; });

        var player = Obj("Player", null, 0, 1);
        player.tag = "Player";
        player.layer = 7;
        player.Add<Rigidbody2D>();
        // 0.6 by 2 and centred, so with the player at y 1 its bottom is at y 0, the top of the
        // upper path; on the lower path, top -4, the player stands at y -3.
        player.Add<BoxCollider2D>(c => c.size = new Vector2(0.6f, 2));
        player.Add<Animator>();
        var hero = player.Add<Player>(p =>
        {
            p.WalkSpeed = 3;
            p.RunSpeed = 6;
            // One step entry per ground sound: NameOfObject matches the NameOfAudio Ground gives
            // each Platform, and the clip is "Step" plus that name, e.g. StepGrass.
            p.playerAudioSteps = new[] { "Normal", "Grass" }.Select(n => new PlayerAudioStep { NameOfObject = n, audioClip = new AudioClip { name = "Step" + n } }).ToArray();
        });
        player.Add<InventorySystem>(i =>
        {
            i.KapkaDis = new Texture2D { name = "KapkaDis" };
            i.KapkaR = new Texture2D { name = "KapkaR" };
            i.KapkaG = new Texture2D { name = "KapkaG" };
            i.KapkaB = new Texture2D { name = "KapkaB" };
        });
        Obj("Kroky", player).Add<AudioSource>();

        var canvas = Obj("Canvas");
        Obj("Fader", canvas).Add<Image>(i => i.color = new Color(0, 0, 0, 1));
        Text(Obj("Loading", canvas), Db.TextDatabaseMenuEtc, 2).SetActive(false);
        var inGame = Obj("InGame", canvas);
        // One empty replacement string, the slot the prompt test overwrites through
        // TextToReplace[0].
        Text(Obj("Interaction", inGame), Db.TextDatabaseUI, 2, "");
        var items = Obj("Items", Obj("Inventory", inGame));
        foreach (var colour in new[] { "R", "G", "B" }) Obj(colour, items).Add<RawImage>(r => r.texture = player.GetComponent<InventorySystem>().KapkaDis);
        Text(Obj("DialogText", Obj("Dialog", canvas)), Db.TextDatabaseUI, 2, "");
        var pause = Obj("PauseMenu", canvas);
        var main = Obj("Main", pause);
        main.Add<ListSelect>();
        var help = Obj("Help", pause);
        help.Add<ListSelect>();
        // Settings 5 and 6, as in the main menu; UpdateValues is added after the step listeners
        // that Setting already wired.
        foreach (var volume in new[] { Setting(main, "Music", 13, 5), Setting(main, "Sounds", 14, 6) })
        {
            volume.GetComponent<ListItem>().EventOnLeft.AddListener(mode.UpdateValues);
            volume.GetComponent<ListItem>().EventOnRight.AddListener(mode.UpdateValues);
        }
        Entry(main, "Help", 16).GetComponent<ListItem>().EventOnEnter.AddListener(() => { main.SetActive(false); help.SetActive(true); });
        Entry(help, "Controls", 18);
        Entry(help, "Back", 17).GetComponent<ListItem>().EventOnEnter.AddListener(() => { help.SetActive(false); main.SetActive(true); });
        // Hidden only after every entry is built: the pause menu starts off, and inside it the
        // Help page.
        help.SetActive(false);
        pause.SetActive(false);

        var sounds = Obj("Sounds");
        foreach (var name in new[] { "WaterSound", "LianaSound", "PropadSound", "PortalSound" })
            Obj(name, sounds).Add<AudioSource>(a => a.clip = new AudioClip { name = name });
        var music = Obj("Music");
        music.tag = "Music";
        // One child per bool field of SoundZone, named and clipped after it, in MusicLayers order,
        // which is the index order Layers uses.
        foreach (var layer in MusicLayers)
            Obj(layer.Name, music).Add<AudioSource>(a => a.clip = new AudioClip { name = layer.Name });

        // (0, 2, -10) is the player's (0, 1, 0) plus (0, 1, -10), the offset the camera test
        // expects to be kept while following.
        var camera = Obj("Main Camera", null, 0, 2, -10);
        camera.Add<Camera>();
        var follow = camera.Add<CameraScript>(c => c.FollowedObject = player);
        var video = camera.Add<VideoPlayer>(v => v.frameCount = 5);
        camera.Add<OutroCutscene>(o => o.outro = video);

        // The upper path (top 0) from x -5 to 44, with a pit at 30-34; the lower path (top -4) from
        // 44 to 85, with a chasm at 62-68.
        Ground("WallLeft", -6, -5, 10);
        Ground("Ground1", -5, 8, 0);
        // Turned 10 degrees about its centre at x 10; the player standing on it tilts the same 10
        // degrees in the walk test.
        Ground("Slope", 8, 12, 0, "Grass").transform.localEulerAngles = new Vector3(0, 0, 10);
        Ground("Ground2", 12, 30, 0, "Grass");
        Ground("PitFloor", 30, 34, -4);
        Ground("Ground3", 34, 44, 0);
        Ground("Ground4", 44, 62, -4, "Grass");
        Ground("Abyss", 62, 68, -20);
        Ground("Ground5", 68, 85, -4);
        Ground("WallRight", 85, 86, 10);

        Water("WaterRed", 4, InventorySystem.InventoryItem.Red);
        Water("WaterGreen", 15, InventorySystem.InventoryItem.Green);
        Water("WaterBlue", 18, InventorySystem.InventoryItem.Blue);
        // The first eight music layers on and the rest off; SoundZone2 turns all of them on.
        Zone("SoundZone1", 22, 0, 4).Add<SoundZone>(z => Layers(z, i => i < 8));

        var portal = Obj("Portal", null, 27, 0);
        var blocker = portal.Add<PortalBlockerMain>(p => p.neededItem = InventorySystem.InventoryItem.Red);
        // 1 wide and 6 tall, raised by 3: it stands from y 0 to 6 and from x 26.5 to 27.5, across
        // the path.
        portal.Add<BoxCollider2D>(c => { c.size = new Vector2(1, 6); c.offset = new Vector2(0, 3); });
        Obj("Light 2D", portal).Add<Light2D>();
        Obj("propadavaci_kytka_1", portal).Add<Animator>(a => a.enabled = false);
        // The trigger sits 1.5 left of the portal, at world x 25.5; prompt text 3.
        Prompt(Obj("Trigger", portal, -1.5f), 3, blocker.CheckItem, blocker.ZatvorTuKytku);

        var propad = Obj("Propad", null, 32, -0.25f);
        var platform = propad.Add<PropadMain>(p => p.neededItem = InventorySystem.InventoryItem.Green);
        // 4 by 0.5 at y -0.25, so it spans the pit from 30 to 34 with its top level with the path
        // at 0.
        propad.Add<BoxCollider2D>(c => c.size = new Vector2(4, 0.5f));
        propad.Add<PlatformEffector2D>(e => e.rotationalOffset = 180);
        Obj("Light 2D", propad).Add<Light2D>();
        Prompt(Obj("Trigger", propad, -3, 0.25f), 4, platform.CheckItem, platform.ZatvorTuKytku);
        // Stands on the pit floor at x 33 with its other end 5.5 straight up, usable once.
        Vine("PitVine", 33, -4, 0, 5.5f, true);

        var glade = Zone("Glade", 37, 0, 2).Add<CustomEvents>();
        var gladeZone = glade.gameObject.Add<InGameEventTrigger>();
        gladeZone.EventOnTriggerEnterPlayer.AddListener(() => glade._Log("You enter a quiet glade."));
        gladeZone.EventOnTriggerExitPlayer.AddListener(() => glade._Log("You leave the glade."));
        gladeZone.EventOnTriggerInteractPlayer.AddListener(() => glade._Log("The grass whispers."));

        var eye = camera.Add<CameraCutsceneStart>(c =>
        {
            c.Oko = Obj("Oko", null, 42, 4);
            // Its z of -10 keeps the camera's depth; (42, 4, -10) is where the eye test expects
            // the camera to end.
            c.target = Obj("EyeTarget", null, 42, 4, -10).transform;
            c.speed = 5;
        });
        eye.Oko.Add<Animator>(a => a.enabled = false);
        // The eye's Animator starts disabled; EventAfterAnim's listener turns CameraScript back
        // on.
        eye.Oko.Add<EventAfterAnim>()._EventAfterAnim.AddListener(() => follow.enabled = true);
        Zone("EyeZone", 40, 0, 2).Add<InGameEventTrigger>().EventOnTriggerEnterPlayer.AddListener(eye.StartCutscene);

        var oneWay = Obj("OneWay", null, 46, -0.25f);
        oneWay.Add<PolygonCollider2D>(c => c.size = new Vector2(4, 0.5f));
        oneWay.Add<PlatformEffector2D>();
        // A second box, a trigger 4 by 2.5 raised by 1.25, over the solid strip where the player
        // stands.
        oneWay.Add<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(4, 2.5f); c.offset = new Vector2(0, 1.25f); });
        oneWay.Add<PlatformController>();

        Zone("SoundZone2", 54, -4, 4).Add<SoundZone>(z => Layers(z, i => true));

        var textik = Text(Obj("Textik", canvas), Db.TextDatabase, 6);
        var textikEvents = textik.Add<CustomEvents>();
        var svetlo = Obj("Svetlo", null, 60, 0);
        svetlo.Add<Light2D>();
        svetlo.Add<LightColorChanger>();
        svetlo.SetActive(false);
        var flowerSpot = Obj("FlowerSpot", null, 60, -3);
        var flower = camera.Add<CameraCutsceneStartKytka>(c =>
        {
            c.Kytka = Obj("Kytka", null, 59, -3);
            c.target = Obj("FlowerTarget", null, 59, -2, -10).transform;
            c.speed = 5;
            c.intro = video;
            c.Textik = textik;
        });
        flower.Kytka.Add<Animator>(a => a.enabled = false);
        // EventBeforeSvetlo hides the text, shows the light, puts the player at FlowerSpot (60,
        // -3) and lets the camera follow again.
        flower.EventBeforeSvetlo.AddListener(() => textik.SetActive(false));
        flower.EventBeforeSvetlo.AddListener(() => svetlo.SetActive(true));
        flower.EventBeforeSvetlo.AddListener(() => hero.SetPosOnGameObject(flowerSpot));
        flower.EventBeforeSvetlo.AddListener(() => follow.enabled = true);
        var textikKeys = textik.Add<EventTrigger>();
        textikKeys.EventOnEnterE.AddListener(flower.Papa);
        textikKeys.EventOnLeft.AddListener(() => textikEvents._Log("The flower leans left."));
        textikKeys.EventOnRight.AddListener(() => textikEvents._Log("The flower leans right."));
        textik.SetActive(false);
        Zone("FlowerZone", 57, -4, 2).Add<InGameEventTrigger>().EventOnTriggerEnterPlayer.AddListener(flower.StartCutscene);

        // Reusable: the other end is 7 to the right, across the chasm from 62 to 68.
        Vine("Liana", 61.5f, -4, 7, 0, false);
        // 6 wide at x 65, covering the whole chasm floor from 62 to 68; entering it puts the
        // player back at (60, -3, 0).
        Zone("Respawn", 65, -20, 6).Add<InGameEventTrigger>().EventOnTriggerEnterPlayer.AddListener(() => hero.SetPosOnVector(new Vector3(60, -3, 0)));
        Zone("OutroZone", 75, -4, 2).Add<InGameEventTrigger>().EventOnTriggerEnterPlayer.AddListener(camera.GetComponent<OutroCutscene>().StartCutscene);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        // Parent first, then localPosition, so a child's coordinates are relative to its parent:
        // the Propad Trigger at (-3, 0.25) lands at world (29, 0).
        if (parent) g.transform.SetParent(parent.transform);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(this GameObject g, Action<T> set = null) where T : Component, new()
    {
        // set runs before the component is returned, so its fields are filled before anything is
        // wired to it.
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static GameObject Text(GameObject g, Db database, int id, params string[] replace)
    {
        g.Add<TextMeshProUGUI>();
        g.Add<TMP_Localization>(t => { t.Databaze = database; t.TextID = id; t.TextToReplace = replace; });
        return g;
    }

    /// <summary>A menu entry: localized text, ListItem and CustomEvents.</summary>
    static GameObject Entry(GameObject list, string name, int id, params string[] replace)
    {
        var entry = Text(Obj(name, list), Db.TextDatabaseMenuEtc, id, replace);
        entry.Add<ListItem>();
        entry.Add<CustomEvents>();
        return entry;
    }

    /// <summary>An entry that shows setting n and steps it with left and right.</summary>
    static GameObject Setting(GameObject list, string name, int id, int setting)
    {
        // One empty replacement string; validate, left and right all hand the same setting index
        // to CustomEvents.
        var entry = Entry(list, name, id, "");
        var events = entry.GetComponent<CustomEvents>();
        var item = entry.GetComponent<ListItem>();
        item.EventOnValidate.AddListener(() => events._GetConfigDataToTMPloc(setting));
        item.EventOnLeft.AddListener(() => events._PreviousSetting(setting));
        item.EventOnRight.AddListener(() => events._NextSetting(setting));
        return entry;
    }

    /// <summary>A solid ground piece from left to right whose top is at top, ten units deep.</summary>
    static GameObject Ground(string name, float left, float right, float top, string audio = "Normal")
    {
        // Centre at the midpoint and 5 below top, with a box 10 tall, so the top edge is exactly
        // at top: Ground1 from -5 to 8 is centred at (1.5, -5), 13 by 10.
        var g = Obj(name, null, (left + right) / 2, top - 5);
        g.Add<BoxCollider2D>(c => c.size = new Vector2(right - left, 10));
        g.Add<Platform>(p => p.NameOfAudio = audio);
        return g;
    }

    /// <summary>A trigger zone standing on y, centred on x.</summary>
    static GameObject Zone(string name, float x, float y, float width)
    {
        var g = Obj(name, null, x, y);
        // width by 4, raised by 2: the zone runs from y to y + 4 and width/2 either side of x,
        // e.g. EyeZone covers 39 to 41.
        g.Add<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(width, 4); c.offset = new Vector2(0, 2); });
        return g;
    }

    static void Prompt(GameObject trigger, int textId, UnityAction onEnter, UnityAction onInteract)
    {
        // 2 by 3, raised by 1.5: 1 unit either side and 3 units up from the trigger's origin.
        trigger.Add<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(2, 3); c.offset = new Vector2(0, 1.5f); });
        var prompt = trigger.Add<InteractiveObject>(i => { i.Databaze = Db.TextDatabase; i.TextID = textId; });
        prompt.EventOnTriggerEnterPlayer.AddListener(onEnter);
        prompt.EventOnTriggerInteractPlayer.AddListener(onInteract);
        prompt.EventOnTriggerInteractPlayer.AddListener(prompt.UpdateText);
    }

    static void Water(string name, float x, InventorySystem.InventoryItem colour)
    {
        var g = Obj(name, null, x, 0);
        var water = g.Add<KapalinaMain>(k => k.giveWater = colour);
        Obj("Light 2D", g).Add<Light2D>();
        // The trigger is at the water itself, with prompt text 2; enter runs CheckItem, interact
        // NavalWater.
        Prompt(Obj("Trigger", g), 2, water.CheckItem, water.NavalWater);
    }

    /// <summary>A vine from its start end to the other end (dx, dy further), standing on y.</summary>
    static void Vine(string name, float x, float y, float dx, float dy, bool oneUse)
    {
        var g = Obj(name, null, x, y);
        var vine = g.Add<LianaMain>(l => { l.NaJednoPouziti = oneUse; l.JeVytazena = !oneUse; });
        // oneUse decides which end marker sits at the vine's origin: ZatazenaPos for a one-use
        // vine, VytazenaPos for a reusable one, with the other dx, dy away.
        Obj(oneUse ? "ZatazenaPos" : "VytazenaPos", g);
        Obj(oneUse ? "VytazenaPos" : "ZatazenaPos", g, dx, dy);
        var sprite = Obj("lianaSprite", g);
        Obj("AttachPlayer", sprite, 0, 1.3f);
        // Entering does nothing; interacting starts the move, with prompt text 5.
        Prompt(Obj("Trigger", sprite), 5, () => { }, vine.StartMove);
    }

    static void Layers(SoundZone zone, Func<int, bool> on)
    {
        // Flag i gets on(i) through the same field list that named the Music children, so i < 8
        // turns on their first eight.
        for (int i = 0; i < MusicLayers.Length; i++) MusicLayers[i].SetValue(zone, on(i));
    }
}
