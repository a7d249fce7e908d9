/*
 * Builds a playable Stretch scene entirely in code, then drives it from text commands and prints
 * what changes. Build wires the prefabs, road manager, car, camera and UI into a World, whose
 * properties pick out the current bridge, the next road item and the coin. Run builds once, prints
 * the full state, then hands each command to Handle, which simulates input or a trigger and calls
 * Report for a stretch of time. Report diffs every Snap line against the shared seen dictionary,
 * so only changed lines print, and positions are added on the final frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Stretch;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Stretch, built in code and played by commands.</summary>
public static class StretchScene
{
    public class World
    {
        public RoadMgr road; public Player car; public CameraFollow cam; public NewBehaviourScript cube;
        public Bridge Bridge => road.curBridge;
        /// <summary>
        /// Clamps to the last item, so with 3 items and curIndex 2 the index is Min(3, 2) = 2 and
        /// the last node is returned again.
        /// </summary>
        public RoadItem Next => road.roadItems[Math.Min(road.curIndex + 1, road.roadItems.Count - 1)];
        /// <summary>
        /// The first CoinTrigger found under CoinGround.
        /// </summary>
        public CoinTrigger Coin => road.roadClip.CoinGround.GetComponentInChildren<CoinTrigger>();
    }

    /// <summary>
    /// Creates a child at a local position, y 40 by default to match the node top, and can leave it
    /// inactive.
    /// </summary>
    static Transform Mark(string name, Transform parent, float x = 0, float y = 40, float z = 0, bool active = true)
    {
        Transform t = Host.Make(name, parent).transform;
        t.localPosition = new Vector3(x, y, z);
        t.gameObject.SetActive(active);
        return t;
    }

    static MeshRenderer Rend(string name, Transform parent)
    {
        MeshRenderer m = Host.Add<MeshRenderer>(name, parent);
        m.material = Host.Mat(name);
        return m;
    }

    // Top at y 40; bridge anchors right (+z) and left (-x).
    static GameObject Node(string name, Transform parent)
    {
        RoadItem r = Host.Add<RoadItem>(name, parent);
        Transform t = r.transform;
        r.nodeAnimator = r.gameObject.AddComponent<Animator>();
        r.Right = Mark("Right", t, 0, 40, 1);
        r.Left = Mark("Left", t, -1);
        r.standardPos = Mark("StandardPos", t);
        r.nodeModeTop = Rend("NodeTop", t);
        r.nodeModeDown = Rend("NodeDown", t);
        r.prefectMaterialTop = Host.Mat("PerfectTop");
        r.prefectMaterialDown = Host.Mat("PerfectDown");
        r.safetrigger = Host.Add<SafeTrigger>("Safe", t);
        r.perfectTrigger = Host.Add<perfectTrigger>("Perfect", t);
        // The effect markers start inactive, so Snap lists each one only once the game turns it
        // on.
        r.safeEffect = Mark("safe", t, active: false).gameObject;
        r.pefectEffect = Mark("perfect", t, active: false).gameObject;
        r.comboPefectEffect = Mark("combo", t, active: false).gameObject;
        return r.gameObject;
    }

    /// <summary>
    /// Used both as the skin templates and as the car's own body, each with an Animation and a
    /// Shadow child.
    /// </summary>
    static GameObject Body(string name, Transform parent)
    {
        CarMode m = Host.Add<CarMode>(name, parent);
        m.car = m.gameObject.AddComponent<Animation>();
        m.shadow = Host.Make("Shadow", m.transform);
        return m.gameObject;
    }

    public static World Build()
    {
        World w = new World();
        Transform p = Host.Root("Prefabs").transform;
        CoinTrigger coin = Host.Add<CoinTrigger>("Coin", p);
        coin.mode = Host.Make("Model", coin.transform);
        Bridge b = Host.Add<Bridge>("Bridge", p);
        b.a = 20;
        b.rotateSpeed = 180;
        b.bridge = Host.Make("Rotate", b.transform);
        b.bridgeMode = (b.bridgeMesh = Rend("Bridge", b.bridge.transform)).gameObject;
        b.bridgeMode.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, Vector3.one) };
        b.endGo = Host.Add<BoxCollider>("End", b.bridge.transform).gameObject;
        // Handle passes this end object as the other collider when it simulates trigger contacts
        // with the next node.
        b.endGo.layer = Layer.BridgeEnd;
        b.tapeTool = Rend("Ruler", b.bridge.transform).gameObject;

        GameObject launch = Host.Root("Launch"), scene = Host.Root("Scene");
        launch.AddComponent<Launch>().sceneStart = scene;
        Transform s = scene.transform;
        Host.Add<Stretch_UIMouseTouch>("Touch", s);
        SoundSys snd = Host.Add<SoundSys>("Sound", s);
        snd.stretchSource = Host.Add<AudioSource>("Stretch", snd.transform);
        snd.soundSource = Host.Add<AudioSource>("Effect", snd.transform);
        // One empty clip per SoundType name, in enum order, so Snap can report the playing effect
        // by its name.
        snd.clips = Enum.GetNames(typeof(SoundType)).Select(n => new AudioClip { name = n }).ToList();

        RoadMgr road = w.road = Host.Add<RoadMgr>("RoadMgr", s);
        RoadClip clip = road.roadClip = Host.Add<RoadClip>("RoadClip", road.transform);
        clip.NodeGround = Host.Make("NodeGround", clip.transform).transform;
        clip.CoinGround = Host.Make("CoinGround", clip.transform).transform;
        (clip.spawnerCoin = Host.Make("CoinSpawner", p)).AddComponent<Spawner>().spawnPrefab = coin.gameObject;
        road.nodeTypeConfig = ScriptableObject.CreateInstance<NodeTypeConfig>();
        road.nodeTypeConfig.reset(Host.Table("Stretch", "nodeType.tsv"));
        road.nodeListConfig = ScriptableObject.CreateInstance<NodeListConfig>();
        // The two node templates, in this order.
        road.nodeListConfig.listNodePrefab = new List<GameObject> { Node("Node", p), Node("NodeSmall", p) };
        // Each row of roadNode.tsv becomes one NodeInfo.
        road.nodeInfos = Host.Table("Stretch", "roadNode.tsv").Select(NodeInfo.Parse).ToList();
        road.bridgePrefab = b.gameObject;

        // On node 0; the stand-in has no ground: no gravity.
        GameObject car = Mark("Car", s).gameObject;
        car.AddComponent<BoxCollider>().gameObject.layer = Layer.Player;
        car.AddComponent<Rigidbody>().useGravity = false;
        // Two skin bodies; the skin command picks one through CurSkinIndex.
        car.AddComponent<SkinSys>().skinBodies = new List<GameObject> { Body("CarSkin0", p), Body("CarSkin1", p) };
        w.car = car.AddComponent<Player>();
        w.car.carMoveCurve = AnimationCurve.Linear(0, 0, 1, 1);
        w.car.startTrans = Mark("CarStart", s);
        w.car.CarBody = Body("Body", car.transform);

        // Isometric: rising half a spacing follows the car.
        w.cam = Mark("Camera", s, 20, 60, -20).gameObject.AddComponent<CameraFollow>();
        w.cam.startTrans = Mark("CameraStart", s, 20, 60, -20);
        // A pitch of 35.26 degrees and a yaw of -45 give the isometric view; the start marker gets
        // the same angles so the camera can be reset to them.
        w.cam.transform.localEulerAngles = w.cam.startTrans.localEulerAngles = new Vector3(35.26f, -45, 0);
        w.cam.tag = "MainCamera";
        w.cam.camera = w.cam.gameObject.AddComponent<Camera>();
        // Car and camera share one move speed of 12.
        w.car.MoveSpeed = w.cam.MoveSpeed = 12;

        Host.Add<ShowCombosMgr>("CoinUI", s).coinText = Mark("CoinText", s, 0, 0, 0, false).gameObject.AddComponent<Text>();
        (w.cube = Host.Add<NewBehaviourScript>("Cube", s)).a = 2;
        // Launch is activated only after everything is wired, then three frames at Host.Dt let
        // start-up run before the World is returned.
        launch.SetActive(true);
        EngineHost.Frames(3, Host.Dt);
        return w;
    }

    /// <summary>
    /// Up to two decimals with invariant culture: 2.5 prints "2.5", 3.456 prints "3.46", 4 prints
    /// "4".
    /// </summary>
    static string F(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);
    static string On(bool b) => b ? "on" : "off";

    /// <summary>
    /// Yields keyed lines whose keys stay fixed, so Report can compare each with its last printed
    /// value; the positions line comes only when all is set.
    /// </summary>
    static IEnumerable<(string, string)> Snap(World w, bool all)
    {
        Text t = ShowCombosMgr.Instance.coinText;
        AudioClip a = SoundSys.Instance.soundSource.clip;
        CarMode m = w.car.CarBody.GetComponent<CarMode>();
        // A camera rect with a non-zero x is reported as shaking.
        yield return ("play", On(SceneControl.Instance.isPlaying) + ", node " + w.road.curIndex + ", camera " + (w.cam.camera.rect.x == 0 ? "still" : "shaking"));
        float len = w.Bridge.endGo.transform.localPosition.magnitude;
        // An end object still at the local origin means the bridge has not been stretched;
        // otherwise its distance from the origin is the length.
        yield return ("bridge", (len == 0 ? "ready" : w.Bridge.isStretch ? "stretching" : "released, length " + F(len)) + ", sound " + On(SoundSys.Instance.stretchSource.isPlaying));
        yield return ("car", w.car.CarBody.name + ", anim " + (m.car.playing ?? "-") + ", shadow " + On(m.shadow.activeSelf));
        foreach (RoadItem n in w.road.roadItems)
            yield return ("node " + n.index, n.name + " at " + n.transform.position + ", " + n.nodeAnimator.state + ", top " + n.nodeModeTop.sharedMaterial.name
                + string.Concat(new[] { n.safeEffect, n.pefectEffect, n.comboPefectEffect }.Where(g => g.activeSelf).Select(g => ", " + g.name)));
        // A missing clip prints "-", through Unity's null test on the clip.
        yield return ("coins", "coin " + w.Coin.transform.position + " " + On(w.Coin.mode.activeSelf) + ", sound " + (a ? a.name : "-") + ", round " + SceneControl.Instance.PlayCoin
            + ", gold " + GoldMgr.Instance.Gold + ", UI " + t.text + " at " + t.transform.position);
        if (all) yield return ("at", "car " + w.car.transform.position + ", camera " + w.cam.transform.position + ", bridge " + w.Bridge.bridge.transform.localEulerAngles
            + " end " + w.Bridge.endGo.transform.localPosition + ", ruler " + On(Communal.isFreeRuler) + " " + F(w.Bridge.tapeTool.transform.localScale.x) + ", cube " + F(w.cube.transform.localScale.x));
    }

    /// <summary>
    /// Last printed value per key, kept across Report calls; the state command clears it so every
    /// line prints again.
    /// </summary>
    static readonly Dictionary<string, string> seen = new Dictionary<string, string>();

    // Prints changes on their frame, positions at the end.
    static void Report(World w, float seconds)
    {
        // The 1e-4 margin lets a run that lands exactly on seconds through summed Dt steps still
        // end; with seconds 0 the body runs once and no frame advances.
        for (float end = Time.time + seconds - 1e-4f; ; EngineHost.Frame(Host.Dt))
        {
            // Positions are added only on the last pass.
            foreach ((string k, string v) in Snap(w, Time.time >= end))
                if (!seen.TryGetValue(k, out string o) || o != v)
                    Console.WriteLine("  t=" + F(Time.time) + " " + k + ": " + (seen[k] = v));
            if (Time.time >= end) return;
        }
    }

    static bool Handle(World w, string[] c)
    {
        // The second word is parsed as a number except for key, where it is a key name; arg
        // defaults to 1 and run to one frame, so "wait 2.5" runs 2.5 seconds and "skin 1" picks
        // skin 1.
        float arg = c.Length > 1 && c[0] != "key" ? float.Parse(c[1], CultureInfo.InvariantCulture) : 1, run = Host.Dt;
        switch (c[0])
        {
            // Clears the diff and reports with run 0, printing the whole state without advancing a
            // frame.
            case "state": seen.Clear(); run = 0; break;
            case "wait": run = arg; break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(c[1], true)); break;
            case "hold": Input.SetMouseButton(0, true); break;
            case "release": Input.SetMouseButton(0, false); break;
            // Simulates the bridge end entering the next node's safe or perfect trigger.
            case "perfect": case "safe": EngineHost.TriggerEnter((c[0] == "safe" ? (Component)w.Next.safetrigger : w.Next.perfectTrigger).gameObject, w.Bridge.endGo); break;
            case "leave": EngineHost.TriggerExit(w.Next.perfectTrigger.gameObject, w.Bridge.endGo); break;
            case "coin": EngineHost.TriggerEnter(w.Coin.gameObject, w.car.gameObject); break;
            case "ruler": Communal.isFreeRuler = true; break;
            case "skin": SkinMgr.Instance.CurSkinIndex = (int)arg; w.car.InitData(); break;
            case "pause": w.car.Pause(); break;
            case "resume": w.car.ReturnStart(); break;
            case "revive": w.car.Revive(w.car.transform.position); break;
            case "reset": w.car.ReSetPlayerPos(); w.cam.ReSetPlayerPos(); break;
            // Unknown commands run no frames and print nothing.
            default: return false;
        }
        // Every handled command is followed by run seconds of frames with changes printed.
        Report(w, run);
        return true;
    }

    public static int Run(string[] args)
    {
        World w = Build();
        // Prints the full starting state before any command.
        Report(w, 0);
        return Host.Loop(c => Handle(w, c));
    }
}
