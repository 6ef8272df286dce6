// The start: plays the engine's part for the game's scripts. It builds the two levels in code
// (blank art: named materials and empty styles), reads one command a line from standard input,
// runs the frames and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Set by Map each time the Map level is built; Picture reads it only while level 1, the Map,
    /// is loaded.
    /// </summary>
    static Brain brain;

    /// <summary>
    /// Prints the screen once after the start, then again after every input line, until ReadLine
    /// returns null at the end of input.
    /// </summary>
    public static void Main()
    {
        Start("PlayerPrefs.json");
        Console.Write(Picture());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Run(line);
            Console.Write(Picture());
        }
    }

    /// <summary>
    /// Reset empties the level list, so both builders are added again here, and their order fixes
    /// the indices: Menu is 0 and Map is 1. LoadLevel only records the index; the Frame below
    /// builds the Menu at its very end, so the Menu's behaviours get Awake and Start in the first
    /// frame of the first command.
    /// </summary>
    public static void Start(string prefsFile)
    {
        Engine.Reset(prefsFile);
        Engine.levels.Add(("Menu", Menu));
        Engine.levels.Add(("Map", Map));
        Screen.width = 960;
        Screen.height = 640;
        Application.LoadLevel("Menu");
        Engine.Frame();
    }

    // An input is followed by 0.2 s of frames: time for it to show, and for the game's guard
    // against a double press (0.1 s) to pass before the next one.
    public static void Run(string line)
    {
        // The limit of 2 splits off the command word and keeps the rest whole, so "type BadSEX
        // Pony" gives rest "BadSEX Pony", spaces included.
        var words = line.Trim().Split(' ', 2);
        var rest = words.Length > 1 ? words[1] : "";
        var seconds = 0.2;
        switch (words[0])
        {
            case "click":
                // Invariant culture reads "480.5" the same in every locale; the command needs two
                // numbers after the word.
                var point = rest.Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                Engine.click = new Vector2(point[0], point[1]);
                break;
            // The name must match a KeyCode member exactly, such as "Backspace" or
            // "JoystickButton1".
            case "key": Engine.keys.Add(Enum.Parse<KeyCode>(rest)); break;
            case "type": Engine.typed = rest; break;
            // Replaces the default 0.2 s, so "wait 3" runs 3 s of frames and nothing else.
            case "wait": seconds = double.Parse(rest, CultureInfo.InvariantCulture); break;
            // Plays the physics part: the player's behaviours get OnTriggerEnter with the first
            // Collider of the object found by that exact name.
            case "touch": Find("Player(Clone)Mine").SendMessage("OnTriggerEnter", Find(rest).GetComponent<Collider>()); break;
            // Returns before any frame runs, so the screen Main prints next is the one from before
            // this line.
            default: Console.WriteLine("commands: click X Y, key NAME, type TEXT, wait SECONDS, touch NAME"); return;
        }
        // At 60 frames a second, 0.2 s is about 12 frames; the do-while runs at least one frame,
        // even for "wait 0". The input is read in that first frame, because Frame clears it at its
        // end.
        var end = Engine.time + seconds;
        do Engine.Frame(); while (Engine.time < end);
    }

    /// <summary>
    /// Gives the first live object with that exact name, or null; a level load removes the old
    /// level's objects from the list, so they are no longer found.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    /// <summary>
    /// Boxes are left out; a button is shown by its style name, other controls by their quoted text
    /// with newlines escaped. A button styled blank6 at 0,0 and 960 by 640 prints "  button blank6
    /// at 0,0 size 960x640".
    /// </summary>
    public static string Picture()
    {
        var picture = "level " + Engine.levels[Application.loadedLevel].name + "\n";
        foreach (var (control, rect, text, style) in Engine.drawn.Where(d => d.control != "box"))
            picture += $"  {control} {(control == "button" ? style : "\"" + text.Replace("\n", "\\n") + "\"")} at {rect.x:0.#},{rect.y:0.#} size {rect.width:0.#}x{rect.height:0.#}\n";
        if (Application.loadedLevel == 1)
        {
            var sun = brain.gameObjects[0].light;
            // The bool test skips the null slot 0 as well as destroyed extras.
            var extras = brain.extras.Where(e => e && e.activeSelf).Select(e => e.name);
            // The name is listed only while the floating name object, lookArray[5], is active.
            var name = brain.lookArray[5].activeSelf ? " | name \"" + brain.textMesh.text + "\"" : "";
            picture += $"  world: sun {sun.intensity:0.000} shadows {sun.shadows} | skin {brain.playerMesh.renderer.material.name} | mane {brain.maneMesh.renderer.material.name}"
                + $" | extras {string.Join(",", extras)}{name} | gravity {Physics.gravity.y:0.##}\n";
        }
        return picture;
    }

    static void Menu()
    {
        var menu = Sound("Menu").AddComponent<Menu>();
        menu.skin = Skin("star", "title", "horsePose1", "horsePose3", "horsePose4", "bg11", "blank6", "", "textwhite8");
        menu.gameObjects = new[] { Sound("LoadingSound"), Sound("StartSound"), Sound("Music") };
        // Music starts silent; a level test checks that its volume then rises above 0.
        menu.gameObjects[2].audio.volume = 0;
    }

    static void Map()
    {
        brain = Sound("Brain").AddComponent<Brain>();
        brain.skin = Skin("settingsO0", "settingsX1", "quit2", "", "shadows4", "website5", "blank6", "blackout7", "textwhite8", "restart9", "buttonRounded10");
        var sun = new GameObject("Sun");
        sun.AddComponent<Light>();
        sun.transform.position = new Vector3(0, 100, -100);
        sun.transform.LookAt(brain.transform);
        var player = new GameObject("Player(Clone)Mine") { tag = "Player" };
        player.AddComponent<Rigidbody>();
        brain.playerScript = player.AddComponent<PlayerScript>();
        brain.playerScript.brain = brain;
        // Twenty slots, of which only 6, 7 and 19 are filled here; the rest stay null.
        brain.playerScript.gameObjects = new GameObject[20];
        brain.playerScript.gameObjects[6] = Sound("GallopLoop");
        brain.playerScript.gameObjects[7] = Sound("BreathLoop");
        brain.playerScript.gameObjects[19] = Hidden("RewardEffect");
        player.AddComponent<ColliderExtra>().playerScript = brain.playerScript;
        var camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, 30, -50);
        brain.gameObjects = new[] { sun, player, new GameObject("CameraRig"), camera };
        brain.lookArray = new GameObject[6];
        brain.lookArray[5] = Hidden("FloatingName");
        brain.textMesh = brain.lookArray[5].AddComponent<TextMesh>();
        brain.lookArray[5].AddComponent<FollowTransformSte>();
        brain.skins = Enumerable.Range(0, 7).Select(i => new Material { name = "skin" + i }).ToArray();
        brain.manes = Enumerable.Range(0, 7).Select(i => new Material { name = "mane" + i }).ToArray();
        // Slot 0 stays null; every other extra is named after its index and starts hidden.
        brain.extras = Enumerable.Range(0, 7).Select(i => i == 0 ? null : Hidden("extra" + i)).ToArray();
        var names = new[] { "chestnut", "charlie", "mac", "bonnie", "daisy" };
        // The NPC tag is what PlayerScript.OnTriggerEnter checks, so the untagged Pushable objects
        // open no dialog.
        brain.npcs = names.Select(n => new GameObject(n) { tag = "NPC" }).ToArray();
        brain.npcColliders = names.Select(n => Hidden(n + "Pushable")).ToArray();
        foreach (var npc in brain.npcs)
        {
            npc.AddComponent<Collider>();
            // These five kinematic bodies and the player's make the six rigidbodies that a level
            // test counts.
            npc.AddComponent<Rigidbody>().isKinematic = true;
        }
        foreach (var collider in brain.npcColliders)
            collider.AddComponent<Collider>();
        brain.playerMesh = new GameObject("PlayerMesh");
        brain.playerMesh.AddComponent<Renderer>();
        brain.maneMesh = new GameObject("ManeMesh");
        brain.maneMesh.AddComponent<Renderer>();
        brain.advertManager = new GameObject("AdvertManager").AddComponent<AdvertManager>();
        brain.parentalLockSte = new GameObject("ParentalLock").AddComponent<ParentalLockSte>();
        // Starts off; one level test turns it on to check that the level then draws nothing.
        brain.parentalLockSte.enabled = false;
    }

    /// <summary>
    /// Styles are kept in the given order; a style named in the game's code is then looked up by
    /// name through GUIStyle's conversion from string.
    /// </summary>
    static GUISkin Skin(params string[] names) => new GUISkin { customStyles = names.Select(n => new GUIStyle { name = n }).ToArray() };

    static GameObject Sound(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.AddComponent<AudioSource>();
        return gameObject;
    }

    /// <summary>
    /// Behaviours on an inactive object get no messages, and FindObjectsOfType and
    /// FindGameObjectsWithTag skip such objects.
    /// </summary>
    static GameObject Hidden(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }
}
