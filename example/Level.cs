using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the level that the game's scene would hold, art left blank: four rooms in a row
/// along x, from the children's room to the bathroom, each 4 units deep (z from -6 to -2) with a
/// gap between them, the usable objects along the walls, the monsters and the interface.
/// </summary>
public static class Level
{
    static gjRoom room;

    public static void Build()
    {
        GameObject camera = Make("Main Camera", 0, 3, -4);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Box(Make("podloga", 19, -1, -4), 40, 1, 6, false);

        gjPlayer player = Make("Player", 0, 0, 0).AddComponent<gjPlayer>();
        player.Timmy = Character("Timmy", Characters.Timmy, -4.3f);
        player.Teddy = Character("Teddy", Characters.Teddy, -3.7f);
        player.timmySpr = new GameObject("Timmy sprite").AddComponent<RectTransform>();
        player.teddySpr = new GameObject("Teddy sprite").AddComponent<RectTransform>();
        player.timmySpr.localScale = Vector3.one * 0.2f;
        player.teddySpr.localScale = new Vector3(0.3f, 0.3f, 0.2f);

        GameObject ui = Make("UI", 0, 0, 0);
        gjAnnouncer announcer = ui.AddComponent<gjAnnouncer>();
        gjConsole console = ui.AddComponent<gjConsole>();
        gjMenu menu = ui.AddComponent<gjMenu>();
        announcer.gamePanel = Make("Game panel", 0, 0, 0);
        announcer.textPanel = Screen("Text panel", false, announcer.gamePanel);
        announcer.objName = Make("Object name", 0, 0, 0, announcer.textPanel.transform).AddComponent<Text>();
        console.consoleTxt = Make("Console", 0, 0, 0, announcer.gamePanel.transform).AddComponent<Text>();
        announcer.looseScreen = Screen("Lose screen", false, null);
        menu.menu = Screen("Menu", true, null);
        menu.zasady = Screen("Rules", false, null);
        GameObject keyIcon = Screen("Key icon", false, announcer.gamePanel);

        GameObject speaker = Make("Sound", 0, 0, 0);
        speaker.AddComponent<AudioSource>();
        soundmanager sounds = speaker.AddComponent<soundmanager>();
        foreach (string clip in new[] { "whisper", "switch", "creak" })
            sounds.ss.Add(new AudioClip(clip));

        Room(RoomType.ChildRoom, 0, 8, 90, true);
        gjBall ball = Usable<gjBall>("Ball", 2, -5.5f);
        ball.monsters = Monsters("Monsters", 7, -5.5f);
        ball.startPos = new Vector3(2, 0, -4.6f);
        gjCurtain curtain = Usable<gjCurtain>("Curtain", 2, -2.5f);
        curtain.transform.parent.gameObject.AddComponent<Animator>();
        curtain.startPos = new Vector3(2, 0, -3.4f);
        gjLusterko smallMirror = Usable<gjLusterko>("Small mirror", 4, -5.5f);
        smallMirror.lusterko = smallMirror.transform.parent.gameObject;
        Make("Small mirror light", 4, 0.5f, -5.5f, smallMirror.transform.parent).AddComponent<Light>().enabled = false;
        gjMirrorBox mirrorBox = Usable<gjMirrorBox>("Mirror box", 4, -2.5f);
        mirrorBox.lusterko = Make("Mirror", 4, 0.5f, -2.5f, mirrorBox.transform.parent);
        gjLockedDoor lockedDoor = Usable<gjLockedDoor>("Locked door", 6, -2.5f);
        lockedDoor.door = lockedDoor.transform.parent.gameObject;
        GameObject creak = Make("Creaking floor", 6, 0, -4);
        Box(creak, 0.4f, 2, 1.2f, true);
        creak.AddComponent<gjSoundEmitter>().sound = "creak";

        Room(RoomType.ParentsRoom, 8.6f, 16.6f, 90, false);
        Usable<gjDrzwiSypialnia>("Bedroom door", 10, -2.5f).targetPos = new Vector3(10, 0, -3.4f);
        HighSwitch("Switch", 12, false);
        gjKlucz key = Usable<gjKlucz>("Key", 14, -2.5f);
        key.Key = key.transform.parent.gameObject;
        key.Icon = keyIcon;

        Room(RoomType.Corridor, 17.2f, 31.2f, 90, true);
        gjCorridorBox box = Usable<gjCorridorBox>("Box", 20, -2.5f);
        box.GetComponent<BoxCollider>().size = new Vector3(4.4f, 2, 1.6f);
        gjWentylacja2 shaft = Usable<gjWentylacja2>("Vent shaft", 22, -5.5f);
        shaft.startPos = new Vector3(22, 0, -4.9f);
        shaft.endPos = new Vector3(36.5f, 0, -5);
        gjDuzeLustro bigMirror = Usable<gjDuzeLustro>("Big mirror", 25, -5.5f);
        Make("Big mirror light", 25, 1.5f, -5.5f, bigMirror.transform).AddComponent<Light>().enabled = false;
        bigMirror.startPos = new Vector3(25, 0, -4.9f);
        bigMirror.Monsters = Monsters("Monsters 2", 28, -5.5f);
        gjWentylacja vent = Usable<gjWentylacja>("Vent", 26, -2.5f);
        vent.pos1 = new Vector3(25.8f, 0, -3.4f);
        vent.pos2 = new Vector3(26.2f, 0, -3.4f);
        vent.target = new Vector3(26, 2, -2.5f);
        gjKraty grate = Usable<gjKraty>("Grate", 29.5f, -2.5f);
        grate.Icon = keyIcon;
        grate.endgameScreen = Screen("End screen", false, null);
        grate.credits = Screen("Credits", false, null);
        grate.rest = announcer.gamePanel;

        // Seen from its far end, so the same keys move the other way in world terms.
        Room(RoomType.Bathroom, 31.8f, 37.8f, 270, false);
        Box(Make("Cabinet", 35, 0, -4), 0.6f, 1.2f, 0.6f, false);
        HighSwitch("Bathroom switch", 33.5f, true);
        room.myMonsters = Monsters("Monsters 3", 37, -2.5f);
    }

    static GameObject Make(string name, float x, float y, float z, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        g.transform.parent = parent;
        return g;
    }

    static GameObject Screen(string name, bool shown, GameObject parent)
    {
        GameObject g = Make(name, 0, 0, 0, parent == null ? null : parent.transform);
        g.SetActive(shown);
        return g;
    }

    /// <summary>
    /// A box standing on its object's position.
    /// </summary>
    static BoxCollider Box(GameObject g, float x, float y, float z, bool trigger)
    {
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.size = new Vector3(x, y, z);
        b.center = new Vector3(0, y / 2, 0);
        b.isTrigger = trigger;
        return b;
    }

    static gjCharacter Character(string name, Characters type, float z)
    {
        GameObject g = Make(name, 1, 0, z);
        g.tag = "character";
        Box(g, 0.5f, 1, 0.5f, false);
        g.AddComponent<Rigidbody>();
        g.AddComponent<Animator>();
        gjCharacter c = g.AddComponent<gjCharacter>();
        c.myType = type;
        c.myPos = Make("Feet", 1, 0.1f, z, g.transform).transform;
        c.mountPoint = Make("Mount point", 1, 1.5f, z, g.transform).transform;
        c.hand = Make("Hand", 1.3f, 0.8f, z, g.transform).transform;
        return c;
    }

    /// <summary>
    /// The camera looks along +x (yaw 90) or along -x (yaw 270); with an additional rotation of 90
    /// degrees, W, A, S and D move away, left, near and right on screen in both.
    /// </summary>
    static void Room(RoomType type, float x0, float x1, float yaw, bool lit)
    {
        GameObject g = Make(type.ToString(), (x0 + x1) / 2, 0, -4);
        Box(g, x1 - x0, 3, 4, true);
        room = g.AddComponent<gjRoom>();
        room.myType = type;
        room.camPoint = Make(type + " camera", yaw < 180 ? x0 - 1 : x1 + 1, 3, -4).transform;
        room.camPoint.rotation = Quaternion.Euler(30, yaw, 0);
        room.additionalRotation = new Vector3(0, 90, 0);
        room.mainLamp = Make(type + " lamp", (x0 + x1) / 2, 2.8f, -4).AddComponent<Light>();
        room.mainLamp.gameObject.SetActive(lit);
        room.additionalLights = new[] { Make(type + " light", x0 + 1.5f, 2.5f, -4).AddComponent<Light>() };
    }

    /// <summary>
    /// A usable object: a parent named for what it is, with a trigger child that holds the script.
    /// </summary>
    static T Usable<T>(string name, float x, float z) where T : gjUsableObject, new()
    {
        GameObject parent = Make(name, x, 0, z);
        GameObject use = Make(name + " use", x, 0, z, parent.transform);
        Box(use, 1.6f, 2, 1.6f, true);
        T usable = use.AddComponent<T>();
        usable.myRoom = room;
        return usable;
    }

    static void HighSwitch(string name, float x, bool lazienka)
    {
        gjHighSwitch s = Usable<gjHighSwitch>(name, x, -5.5f);
        s.pos1 = new Vector3(x - 0.3f, 0, -4.9f);
        s.pos2 = new Vector3(x + 0.3f, 0, -4.9f);
        s.rot = 180;
        s.lazienka = lazienka;
    }

    static GameObject Monsters(string name, float x, float z)
    {
        GameObject g = Make(name, x, 0, z);
        g.AddComponent<Animator>();
        g.AddComponent<gjPotwory>();
        Box(Make(name + " claw", x, 0, z, g.transform), 0.6f, 1, 0.6f, false).gameObject.AddComponent<gjMonsterElement>();
        return g;
    }
}
