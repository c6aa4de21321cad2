// The host's part: the kitchen scene as the game's scene would hold it (blank placeholders, no
// art), and the player's commands, one a line.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Kitchen
{
    // Builds the whole kitchen in a fresh scene.
    public static void Build(int seed = 0)
    {
        Engine.Reset(seed);

        GameObject manager = Make("GameManager");
        GameManager gm = Add<GameManager>(manager);
        Add<TestScript>(manager);
        Add<OrderHolder>(Make("OrderHolder"));
        GameObject orderScreen = Make("OrderScreen");
        Add<CanvasOrderScreen>(orderScreen, "orderText", Add<TextMeshProUGUI>(orderScreen));
        GameObject gameScreen = Make("GameScreen");
        Add<CanvasGameScreen>(gameScreen, "gm", gm,
            "timerText", Add<TextMeshProUGUI>(Make("Timer", gameScreen)),
            "scoreText", Add<TextMeshProUGUI>(Make("Score", gameScreen)));
        GameObject playerCanvas = Make("PlayerCanvas");
        Add<CanvasPlayer>(playerCanvas, "resultText", Add<TextMeshProUGUI>(playerCanvas), "background", Add<Image>(playerCanvas));

        GameObject plate = Make("Plate");
        Add<CollisionDetection>(plate);
        Box<CapsuleCollider>(plate, 1, 1, 1, true);
        GameObject checkButton = Make("CheckButton");
        Add<CheckButton>(checkButton, "gm", gm, "text", Add<Text>(Make("ResultText", checkButton)), "bBox", plate);

        // Food stations along z = 3: each food is a root with a child named as the order names it.
        string[] foods = { "Bun_Bottom", "bottombun", "Bun_Top", "topbun", "Cheese", "cheese", "Lettuce", "lettuce", "Onion", "onion", "Pickle", "pickle" };
        for (int i = 0; i < foods.Length; i += 2)
        {
            GameObject food = Engine.Prefab(foods[i]);
            Solid(Make(foods[i + 1], food, "PreparedFood"), 0.5f, 0.1f, 0.5f);
            Station(foods[i], -4.5f + i * 0.75f, food);
        }
        GameObject slice = Engine.Prefab("Tomato_Slice");
        GameObject sliceFood = Solid(Make("tomato", slice, "PreparedFood"), 0.5f, 0.1f, 0.5f);
        Add<Renderer>(sliceFood);
        Add<SliceFood>(sliceFood, "degree", 2);
        GameObject tomato = Solid(Engine.Prefab("Tomato"), 0.5f, 0.5f, 0.5f);
        tomato.tag = "SliceableFood";
        GameObject whole = Make("TomatoWhole", tomato);
        Box<Collider>(whole, 0.4f, 0.4f, 0.4f, true);
        Add<SliceFood>(whole, "chopped", slice);
        Station("Tomato", 4.5f, tomato);

        // The grill and the patty.
        GameObject patty = Solid(Engine.Prefab("Patty"), 0.6f, 0.2f, 0.6f);
        patty.tag = "Food";
        Add<AudioSource>(patty, "clip", Clip("sizzle", 1));
        Add<PattyController>(patty, "spawnPosition", Make("SpawnPosition", patty).transform,
            "rawPatty", Engine.Prefab("RawPatty"), "halfCookedPatty", Engine.Prefab("HalfCookedPatty"),
            "halfBurntPatty", Engine.Prefab("HalfBurntPatty"), "cookedPatty", Engine.Prefab("CookedPatty"),
            "burntPatty", Engine.Prefab("BurntPatty"), "cookTime", 5f, "burntTime", 10f, "allBurntTime", 15f);
        Station("Patty", 6, patty);
        Box<Collider>(Make("Grill", null, "Grill", -5, 0, 0), 2, 0.2f, 2);
        GameObject testPatty = Solid(Make("TestPatty", null, "Untagged", -4.4f, 0.2f, 0.6f), 0.4f, 0.2f, 0.4f);
        Add<ChangeState>(testPatty, "stateArray", new[] { Engine.Prefab("State1"), Engine.Prefab("State2"), Engine.Prefab("State3") });
        Add<PattyMovement>(testPatty, "rotationSpeed", 90f);
        Add<PattyCollider>(testPatty);

        // Tools.
        GameObject knife = Solid(Engine.Prefab("Knife"), 0.2f, 0.1f, 0.8f);
        knife.tag = "Knife";
        Add<KnifeBehaviour>(knife);
        Box<Collider>(Make("Blade", knife, "KnifeBlade"), 0.1f, 0.1f, 0.6f, true);
        GameObject knifeStand = Make("KnifeStand", null, "Untagged", 3, 0, -2);
        Add<KnifeSpawn>(knifeStand, "myKnifePrefab", knife);
        Box<Collider>(knifeStand, 0.6f, 0.6f, 0.6f, true);
        GameObject spatula = Solid(Engine.Prefab("Spatula"), 0.2f, 0.1f, 0.6f);
        spatula.tag = "Spatula";
        Add<SpatulaBehaviour>(spatula);
        GameObject spatulaStand = Make("SpatulaStand", null, "Untagged", 5, 0, -2);
        Add<SpatulaSpawn>(spatulaStand, "mySpatulaPrefab", spatula);
        Box<Collider>(spatulaStand, 0.6f, 0.6f, 0.6f, true);
        GameObject bottle = Make("Bottle", null, "Untagged", -3, 1, -2);
        GameObject nozzle = Make("Nozzle", bottle, "Untagged", -3, 1.5f, -2);
        Add<AudioSource>(bottle);
        Add<SqueezeBottle>(bottle, "ketchupParticles", Add<ParticleSystem>(nozzle), "m_nozzlePos", nozzle.transform,
            "bottleSqueeze", Clip("squeeze", 1));
        GameObject drill = Make("Drill", null, "Untagged", -3, 1, -6);
        Add<AudioSource>(drill, "clip", Clip("drill", 1));
        Add<DrillController>(drill, "m_topPos", Make("Top", drill, "Untagged", -3, 1, -5.5f),
            "m_targetOrigin", Make("Origin", drill, "Untagged", -3, 2, -5.5f));

        // Rats, their hole and what gets rid of things.
        GameObject ratHole = Make("RatHole", null, "spawnpoint", 15, 0, -5);
        Add<rathole>(ratHole);
        Box<Collider>(ratHole, 2, 3, 2, true);
        GameObject rat = Solid(Engine.Prefab("Rat"), 1, 0.5f, 1);
        rat.tag = "Rat";
        Add<RatBehavior>(rat);
        Add<RatSpawner>(Make("RatSpawner"), "ratPrefab", rat, "spawnPoint", ratHole.transform, "spawnInterval", 5f, "maxRats", 3);
        Make("Waypoint1", null, "waypoint", 10, 0, -10);
        Make("Waypoint2", null, "waypoint", 20, 0, -10);
        Make("Waypoint3", null, "waypoint", 15, 0, -15);
        GameObject killPlane = Make("KillPlane", null, "Untagged", 0, -10, 0);
        Add<KillPlane>(killPlane);
        Box<Collider>(killPlane, 100, 1, 100, true);
        GameObject bullet = Solid(Make("Bullet", null, "Untagged", 10, 0, 0), 0.3f, 0.3f, 0.3f);
        Add<BulletController>(bullet);
        bullet.SetActive(false);

        // Music, the debug display, the customer, the burger fuse and the assembly area.
        GameObject music = Make("BGM");
        Add<AudioSource>(music);
        Add<BGMController>(music, "bgms", new[] { Clip("Track1", 2), Clip("Track2", 3), Clip("Track3", 4) });
        GameObject debugDisplay = Make("DebugDisplay");
        debugDisplay.SetActive(false);
        Add<DebugDisplay>(debugDisplay, "display", Add<Text>(debugDisplay));
        Add<PoseAnimator>(Make("Customer", null, "Untagged", -10, 0, 10),
            "pose1", Make("Pose1", null, "Untagged", -10, 0, 10), "pose2", Make("Pose2", null, "Untagged", -8, 0, 10),
            "pose3", Make("Pose3", null, "Untagged", -8, 0, 12), "moveTime", 1f, "pauseTime", 1f);
        GameObject fuser = Make("Fuser");
        fuser.SetActive(false);
        Add<BurgerFuse>(fuser, "ingredientTransforms", new Transform[8]);
        GameObject assembly = Make("AssemblyArea", null, "Untagged", 0, 0, -4);
        Add<AssemblyCollisionDetection>(assembly);
        Box<Collider>(assembly, 1, 1, 1, true);
    }

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    // Adds a script and sets its fields, public or serialized, as the scene file would.
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        T component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Field(component, (string)fields[i]).SetValue(component, fields[i + 1]);
        }
        return component;
    }

    static FieldInfo Field(object target, string name) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    static T Box<T>(GameObject go, float x, float y, float z, bool trigger = false) where T : Collider, new() =>
        Add<T>(go, "size", new Vector3(x, y, z), "isTrigger", trigger);

    // A solid that physics moves: a Rigidbody and a box.
    static GameObject Solid(GameObject go, float x, float y, float z)
    {
        Add<Rigidbody>(go);
        Box<Collider>(go, x, y, z);
        return go;
    }

    static void Station(string food, float x, GameObject prefab)
    {
        GameObject station = Make(food + "Station", null, "Untagged", x, 0, 3);
        Box<Collider>(station, 0.6f, 0.2f, 0.6f);
        Add<FoodSpawn>(station, "myPrefab", prefab);
    }

    static AudioClip Clip(string name, int seconds) => AudioClip.Create(name, seconds * 1000, 1, 1000, false);

    // The newest object of exactly that name, active or not.
    public static GameObject Named(string name) =>
        Engine.SceneObjects().LastOrDefault(go => go.name == name) ?? throw new KeyNotFoundException("no object named " + name);

    // Runs one command line and returns what it shows.
    public static string Run(string line)
    {
        List<string> words = Words(line);
        if (words.Count == 0)
        {
            return "";
        }
        try
        {
            return Command(words);
        }
        catch (System.Exception e)
        {
            return "cannot: " + e.Message;
        }
    }

    static string Command(List<string> words)
    {
        switch (words[0])
        {
            case "key":
                Hold(words[1], Engine.deltaTime);
                return "";
            case "hold":
                Hold(words[1], Number(words[2]));
                return "";
            case "wait":
                Frames(Number(words[1]));
                return "";
            case "move":
                Named(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "turn":
                Named(words[1]).transform.rotation = Quaternion.Euler(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "call":
                Call(Named(words[1]), words[2], string.Join(" ", words.Skip(3)));
                break;
            case "set":
                MonoBehaviour script = Named(words[1]).GetComponents<MonoBehaviour>().First(c => c.GetType().GetField(words[2]) != null);
                FieldInfo field = script.GetType().GetField(words[2]);
                field.SetValue(script, System.Convert.ChangeType(words[3], field.FieldType, CultureInfo.InvariantCulture));
                break;
            case "active":
                Named(words[1]).SetActive(bool.Parse(words[2]));
                break;
            case "show":
                return words.Count > 1 ? ShowObjects(words[1]) : ShowScreens();
            default:
                return "unknown command: " + words[0];
        }
        // The player's action takes a frame.
        Engine.Step();
        return "";
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Frames(float seconds)
    {
        for (int i = System.Math.Max(1, (int)System.Math.Round(seconds / Engine.deltaTime)); i > 0; i--)
        {
            Engine.Step();
        }
    }

    static void Hold(string name, float seconds)
    {
        KeyCode key = System.Enum.Parse<KeyCode>(name, true);
        Engine.Press(key);
        Frames(seconds);
        Engine.Release(key);
    }

    // Calls a public method of one of the object's scripts, as a UI button or a trigger pull does.
    static void Call(GameObject target, string method, string argument)
    {
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo info = script.GetType().GetMethod(method);
            if (info != null)
            {
                object[] args = info.GetParameters().Select(p => System.Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                Engine.Guard(() => info.Invoke(script, args));
                return;
            }
        }
        throw new KeyNotFoundException(target.name + " has no script with a public " + method);
    }

    // The screens, the sounds playing and the particles playing.
    static string ShowScreens()
    {
        var lines = new List<string>();
        foreach (GameObject go in Engine.SceneObjects().Where(go => go.activeInHierarchy))
        {
            TextMeshProUGUI tmp = go.GetComponent<TextMeshProUGUI>();
            Text text = go.GetComponent<Text>();
            if (tmp != null || text != null && text.enabled)
            {
                string shown = (tmp != null ? tmp.text : text.text) ?? "";
                string color = tmp == null && !text.color.Equals(Color.white) ? " (" + text.color + ")" : "";
                lines.Add(go.name + color + ":" + (shown.Contains('\n') ? "\n  " + shown.TrimEnd('\n').Replace("\n", "\n  ") : " " + shown));
            }
            AudioSource audio = go.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying)
            {
                lines.Add(go.name + " plays " + audio.clip.name + (audio.loop ? " (loop)" : ""));
            }
            if (audio?.oneShot != null && Time.time - audio.oneShotTime < audio.oneShot.length)
            {
                lines.Add(go.name + " plays " + audio.oneShot.name + " once");
            }
            if (go.GetComponent<ParticleSystem>()?.isPlaying == true)
            {
                lines.Add(go.name + " particles playing");
            }
        }
        return string.Join("\n", lines);
    }

    // Each object whose name contains the text: tag, place, parent, active children, rigidbody.
    static string ShowObjects(string part)
    {
        var lines = new List<string>();
        foreach (GameObject go in Engine.SceneObjects().Where(go => go.name.Contains(part)))
        {
            Transform t = go.transform;
            string line = go.name + " [" + go.tag + "] at " + t.position + (go.activeSelf ? "" : " inactive")
                + (t.parent != null ? " under " + t.parent.name : "");
            string[] children = Enumerable.Range(0, t.childCount).Select(t.GetChild)
                .Where(c => c.gameObject.activeSelf).Select(c => c.name).ToArray();
            if (children.Length > 0)
            {
                line += ", children: " + string.Join(", ", children);
            }
            Rigidbody body = go.GetComponent<Rigidbody>();
            if (body != null)
            {
                line += ", kinematic " + body.isKinematic + ", constraints " + body.constraints;
            }
            lines.Add(line);
        }
        return string.Join("\n", lines);
    }

    // Splits a line into words; "quotes" hold a name with spaces and # starts a comment.
    static List<string> Words(string line)
    {
        var words = new List<string>();
        string word = null;
        bool quoted = false;
        foreach (char c in line)
        {
            if (c == '"')
            {
                quoted = !quoted;
                word ??= "";
            }
            else if (!quoted && c == '#')
            {
                break;
            }
            else if (!quoted && char.IsWhiteSpace(c))
            {
                if (word != null)
                {
                    words.Add(word);
                }
                word = null;
            }
            else
            {
                word = (word ?? "") + c;
            }
        }
        if (word != null)
        {
            words.Add(word);
        }
        return words;
    }
}
