/*
 * Builds the two scenes the game's scripts run in and drives them from text. Begin registers a
 * builder for "menu" and "main" in Engine.scenes and loads one, Play turns a command into a menu
 * click or a run of Engine.Frame calls, and Screen sums up the loaded scene in one line. MainScene
 * lays out the main scene through Make, Box, Prop and Wave, which set positions, box colliders and
 * the inspector fields the scripts read. Prototypes sit under an inactive Prefabs object, so only
 * their copies take part in play. Engine.stop, set when the run quits or pauses, ends Play's frame
 * loop.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the "menu" and "main" scenes as the engine would load them (objects,
/// components, the fields the inspector sets, prefabs), clicks menu buttons and plays frames.
/// </summary>
public static class Game
{
    /// <summary>Registers the scenes and loads one, as a new run.</summary>
    public static void Begin(string scene)
    {
        // Registration comes before LoadScene because Engine.Load looks the name up in
        // Engine.scenes; the menu scene is one object at the origin holding a Menu.
        Engine.scenes["menu"] = () => Make("Menu", null, 0, 0).AddComponent<Menu>();
        Engine.scenes["main"] = MainScene;
        // Clears the reason an earlier run stopped, so frame loops run again.
        Engine.stop = null;
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
    }

    /// <summary>"start" or "quit" clicks that button of the menu on screen; "N [key ...]" plays N frames holding those keys.</summary>
    public static void Play(string line)
    {
        // RemoveEmptyEntries makes repeated spaces harmless; a blank line gives no words and does
        // nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The end menu wins over the start menu; Find sees only objects active in the hierarchy,
        // so EndMenu counts only once shown, and with neither present the button words do nothing.
        Menu menu = (GameObject.Find("EndMenu") ?? GameObject.Find("Menu"))?.GetComponent<Menu>();
        if (words.Length == 0) { return; }
        if (words[0] == "start") { menu?.STAAART(); }
        if (words[0] == "quit") { menu?.CLOOOSE(); }
        // A number plays that many frames, e.g. "3 space a" plays three frames holding Space and
        // A; zero or a negative count plays none, and "start" or "quit" never parse as numbers.
        if (int.TryParse(words[0], out int frames))
        {
            // Key names match KeyCode case-insensitively; a word that is no KeyCode name throws.
            KeyCode[] keys = words.Skip(1).Select(word => Enum.Parse<KeyCode>(word, true)).ToArray();
            // Stops early once a frame quits or pauses the run.
            for (int i = 0; i < frames && Engine.stop == null; i++) { Engine.Frame(keys); }
        }
    }

    /// <summary>One line of what the screen shows.</summary>
    public static string Screen()
    {
        // Only the main scene adds details, and it needs its Player and SCRIPTS objects active.
        string screen = Engine.scene;
        if (screen == "main")
        {
            GameObject boat = GameObject.FindGameObjectWithTag("Player");
            StatManager stats = GameObject.FindGameObjectWithTag("SCRIPTS").GetComponent<StatManager>();
            GameObject end = GameObject.Find("EndMenu");
            // SpaceBar, Net and EndMenu are named only while active, since Find skips inactive
            // objects; the score is the text of EndMenu's Score child.
            screen += $" | boat x {boat.transform.position.x:0.00} speed {boat.GetComponent<PlayerControl>().PlayerSpeed}"
                + $" | HP {stats.GetPlayerHP()} fish {stats.GetFishCount()} missed {stats.GetFishMissed()} crashes {stats.GetWavesCrashes()} jumped {stats.GetWavesJumped()}"
                + $" | keys [{string.Join(" ", Keys())}]" + (GameObject.Find("SpaceBar") ? " | space bar" : "") + (GameObject.Find("Net") ? " | net" : "")
                + (end ? " | end menu, score " + end.transform.Find("Score").GetComponent<Text>().text : "");
        }
        return Engine.stop == null ? screen : screen + " | " + Engine.stop;
    }

    /// <summary>The names of the prompt's keys on screen.</summary>
    public static string[] Keys() => new[] { "Key1", "Key2", "Key3" }.Select(GameObject.Find).Where(key => key != null)
        .Select(key => key.GetComponent<SpriteRenderer>().sprite.name).ToArray();

    static void MainScene()
    {
        // One blank sprite per prompt key, named like KeyCode members.
        Sprite[] keys = "A S D J K L".Split(' ').Select(name => new Sprite { name = name }).ToArray();

        GameObject boat = Make("Boat", null, -8, -1.5f, "Player");
        boat.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Boat" };
        boat.AddComponent<PlayerControl>().BoatNETSprite = new Sprite { name = "BoatNET" };
        GameManager manager = boat.AddComponent<GameManager>();
        boat.AddComponent<AudioSource>().clip = new AudioClip { name = "crash", length = 1 };
        boat.AddComponent<Animator>().enabled = false;
        // The Rigidbody2D makes the boat the body Engine.Touch needs for overlaps of its boxes to
        // count, and through it the child Net's overlaps also reach the boat's scripts.
        boat.AddComponent<Rigidbody2D>();
        Box(boat, 1, 1);
        // The net hangs two units below the boat and starts inactive, so it has no overlaps and
        // Screen omits it.
        GameObject net = Make("Net", boat.transform, 0, -2);
        net.SetActive(false);
        net.AddComponent<CollectFishes>();
        Box(net, 1, 0.5f);

        GameObject camera = Make("Main Camera", null, 0, 0, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<FollowPlayerINTERVAL>().orizzontalOffset = 5;
        // Order matters: the next lines take the prompt keys from indices 0 to 2, SpaceBar from 3
        // and EndMenu from 4, all hidden at first.
        GameObject[] hidden = new[] { "Key1", "Key2", "Key3", "SpaceBar", "EndMenu" }.Select(name => Make(name, camera.transform, 0, 0)).ToArray();
        foreach (GameObject o in hidden)
        {
            o.SetActive(false);
            o.AddComponent<SpriteRenderer>();
        }
        (manager.Key1, manager.Key2, manager.Key3, manager.SpaceBar) = (hidden[0], hidden[1], hidden[2], hidden[3]);
        (manager.A, manager.S, manager.D, manager.J, manager.K, manager.L) = (keys[0], keys[1], keys[2], keys[3], keys[4], keys[5]);
        hidden[4].AddComponent<Menu>();
        GameObject score = Make("Score", hidden[4].transform, 0, 0);
        score.AddComponent<Text>();

        // The inactive root keeps every prototype below it out of finds, updates and overlaps;
        // Instantiate copies a prototype's own activeSelf, which stays true, so copies under
        // active parents take part.
        GameObject prefabs = Make("Prefabs", null, 0, 0);
        prefabs.SetActive(false);
        GameObject fish = Prop(prefabs, "Fish");
        fish.AddComponent<FishManager>();
        fish.AddComponent<AudioSource>().clip = new AudioClip { name = "fish", length = 0.5f };
        Box(Make("PreFish", fish.transform, -2, 2), 0.5f, 0.5f);

        // Tagged SCRIPTS, which Screen uses to reach StatManager.
        GameObject scripts = Make("Scripts", null, 8, 0, "SCRIPTS");
        StatManager stats = scripts.AddComponent<StatManager>();
        (stats.EndMenu, stats.Score, stats.Boat) = (hidden[4], score, boat);
        scripts.AddComponent<LevelManager>();
        WaveGen waves = scripts.AddComponent<WaveGen>();
        (waves.WaveSmall, waves.WaveNorm, waves.WaveBig, waves.Fish) = (Wave(prefabs, "WaveSmall", "QTSmall"), Wave(prefabs, "WaveNorm", "QTNorm"), Wave(prefabs, "WaveBig", "QTNorm", "QTBig"), fish);
        CloudsGen clouds = scripts.AddComponent<CloudsGen>();
        (clouds.Clouds, clouds.littleWave) = (Prop(prefabs, "Clouds", false), Prop(prefabs, "littleWave", false));
        scripts.AddComponent<FollowPlayer>().orizzontalOffset = 16;

        GameObject finish = Make("Finish", null, 100, -1.5f);
        finish.AddComponent<EndLevel>();
        Box(finish, 1, 1);
    }

    /// <summary>
    /// x and y are local to the parent, or world coordinates when there is none.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>
    /// The box is centred on the object's position; width 1 and height 0.5 reach half a unit left
    /// and right and a quarter up and down.
    /// </summary>
    static void Box(GameObject o, float width, float height) => o.AddComponent<Collider2D>().size = new Vector2(width, height);

    /// <summary>A prefab with a blank sprite that is removed once behind the screen, with a trigger unless it is scenery.</summary>
    static GameObject Prop(GameObject prefabs, string name, bool trigger = true)
    {
        GameObject o = Make(name, prefabs.transform, 0, 0);
        o.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        o.AddComponent<DestroyWhenOutOfScreen>();
        if (trigger) { Box(o, 0.5f, 0.5f); }
        return o;
    }

    /// <summary>A wave with its QT triggers a little before it.</summary>
    static GameObject Wave(GameObject prefabs, string name, params string[] prompts)
    {
        GameObject wave = Prop(prefabs, name);
        // Each prompt is a child box 1.5 units behind the wave's centre, so a boat moving right
        // meets it before the wave.
        foreach (string prompt in prompts) { Box(Make(prompt, wave.transform, -1.5f, 0), 0.5f, 0.5f); }
        return wave;
    }
}
