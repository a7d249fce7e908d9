/*
 * Builds a HelixJump scene out of GameObjects and drives it from text commands read by Host.Loop.
 * The scene is either the levelled tower, with its start screen, skins, missions and level tables,
 * or the endless ring tower. World keeps the objects that later commands need. Its Step method
 * advances engine frames one at a time and, because no physics engine runs, lands the ball itself
 * when it falls to within R of the layer at index player.barrierNum. Command turns each command
 * into input, a reported collision or trigger, or a direct call into the game, and logs the result
 * through Say. Commands that change the layout also print the full Show dump.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using HelixJump;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HelixJump in code, or (`endless`) the endless tower. As the physics engine, the host lands the ball on the chassis under it.
/// </summary>
public static class HelixJumpScene
{
    /// <summary>
    /// R is the ball radius. The ball is scaled to 2 * R = 0.5 across and starts R above y 2, and
    /// Land puts its centre R above a layer, so the ball rests on the layer's top.
    /// </summary>
    const float R = 0.25f;

    /// <summary>
    /// Holds the handles that the commands and dumps need, filled by Common and then Build or
    /// BuildEndless. The endless build leaves tower, start, success and missions null, so in that
    /// mode only the ring printer in Run may touch the world.
    /// </summary>
    public class World
    {
        public GameObject start, startObj, mainWindow, skyCamera, ball, pillar, success, camera;
        /// <summary>
        /// The levelled tower; its children are the layers, read by index through Layer.
        /// </summary>
        public CenterPillar tower;
        /// <summary>
        /// Set only by BuildEndless; Run tests it to choose between the ring loop and the full
        /// command set.
        /// </summary>
        public PillarControl endless;
        public PlayerControl player;
        public Rigidbody rig;
        public AudioSource sound;
        public HelixJump_MissionConfig missions;

        /// <summary>
        /// The unsigned cast folds both range checks into one compare. For example, i = -1 becomes
        /// uint.MaxValue, so past either end the method returns null instead of throwing.
        /// </summary>
        public Transform Layer(int i) => (uint)i < (uint)tower.transform.childCount ? tower.transform.GetChild(i) : null;
        /// <summary>
        /// Null when there is no layer i; otherwise the first T found on the layer or its active
        /// descendants.
        /// </summary>
        public T Part<T>(int i) where T : Component => Layer(i)?.GetComponentInChildren<T>();

        /// <summary>
        /// Runs the given number of frames, checking for a landing after each one. A landing needs
        /// an active ball, a layer at barrierNum, downward velocity, and the ball's centre at most
        /// R above that layer's y. For example, a layer at y 0 and a falling ball at y 0.24 makes
        /// Land snap the ball to 0.25 and report the contact.
        /// </summary>
        public void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                // The frame runs first, so the landing test sees the position and velocity that
                // this frame produced.
                EngineHost.Frame(Host.Dt);
                Transform l = Layer(player.barrierNum);
                // Land comes last in the chain, so it moves the ball only when every other test
                // holds. If the layer has neither a chassis part nor an end part, Land returns
                // false and nothing is logged.
                if (ball.activeInHierarchy && l && rig.velocity.y < 0 && ball.transform.position.y <= l.position.y + R && Land()) Say("land");
            }
        }

        // A tap on the start screen: play begins.
        public void Tap()
        {
            // The press and the release fall on separate frames, so the game sees the button down
            // for one frame and up on the next.
            Input.SetMouseButton(0, true);
            Step(1);
            Input.SetMouseButton(0, false);
            Step(1);
        }

        // The ball comes down on the chassis (or the end) of the layer under it; with dy < 0 it drops below that layer.
        public bool Land(float dy = R)
        {
            Transform l = Layer(player.barrierNum);
            // The chassis part wins; the end trigger is used only on a layer without one. The cast
            // gives both sides of ?? the same type.
            Component part = Part<ChassisTrigger>(player.barrierNum) ?? (Component)Part<TheEndTrigger>(player.barrierNum);
            // && binds tighter than ||, so this reads "no layer, or landing on top with nothing to
            // land on"; dropping below needs only the layer.
            if (!l || dy > 0 && !part) return false;
            // x is reset to 0 and z is kept. For example, a layer at y 3 with dy = R gives a ball
            // y of 3.25.
            ball.transform.position = new Vector3(0, l.position.y + dy, ball.transform.position.z);
            rig.velocity = Vector3.zero;
            // The collision is reported after the move, so the game's handler sees the ball
            // already at rest.
            if (dy > 0) EngineHost.Collide(part.gameObject, ball);
            return true;
        }

        public void Say(string what)
        {
            // n is the last Text under the main window, or null if there is none; Unity's bool
            // test on n then leaves its text and colour out of the line.
            Text n = mainWindow.GetComponentsInChildren<Text>().LastOrDefault();
            Console.WriteLine($"{what}: score {ScoreMgr.Instance.Score} streak {player.extraAddScore} passed {player.barrierNum} y {ball.transform.position.y:F2} vy {rig.velocity.y:F1} {player.state} "
                + $"sprint {player.sprintParticle.activeSelf} camera {(camera.transform.parent == ball.transform ? "follows" : "stays")} sound {sound.clip?.name}{(n ? " " + n.text + Hex(n.color) : "")} "
                + $"jewels {JewelMgr.Instance.Jewel} rotate {tower.isRotate} success {success.activeSelf}");
        }
    }

    /// <summary>
    /// Builds a root with `parts` children, part i turned 90 * i degrees about y (0, 90, 180, 270
    /// for four), each with a renderer, a collider and every given script. A part is tagged
    /// "barrier" when BarrierTrigger is among the scripts, "jewel" when the piece is named jewel,
    /// and "chassis" otherwise, so the end, pillar, platform and sector pieces are all chassis.
    /// </summary>
    static GameObject Piece(Transform parent, string name, int parts, params Type[] scripts)
    {
        GameObject root = Host.Make(name, parent);
        for (int i = 0; i < parts; i++)
        {
            GameObject part = Host.Make(name + i, root.transform);
            part.tag = scripts.Contains(typeof(BarrierTrigger)) ? "barrier" : name == "jewel" ? name : "chassis";
            part.transform.localEulerAngles = Vector3.up * 90 * i;
            part.AddComponent<MeshRenderer>().sharedMaterial = Host.Mat(name);
            part.AddComponent<MeshCollider>();
            foreach (Type t in scripts) part.AddComponent(t);
        }
        return root;
    }

    static T Config<T>(string file) where T : AbstractConfig
    {
        T config = ScriptableObject.CreateInstance<T>();
        config.Reset(Host.Table("HelixJump", "Data/" + file));
        return config;
    }

    /// <summary>
    /// Scales each channel by 255, truncates it and writes two hex digits with a leading space. For
    /// example, (1, 0.8, 0) becomes " #FFCC00", because 0.8 * 255 = 204 = CC.
    /// </summary>
    static string Hex(Color c) => $" #{(int)(c.r * 255):X2}{(int)(c.g * 255):X2}{(int)(c.b * 255):X2}";

    /// <summary>
    /// Builds what both scenes share: the camera, the managers object with its AudioSource and
    /// SoundManager, the number text, and the ball with its collider, rigidbody, PlayerControl,
    /// splash and sprint objects. The ball is placed under ballParent.
    /// </summary>
    static World Common(Transform root, Transform pre, Transform ballParent, GameObject window)
    {
        World w = new World { mainWindow = window };
        (w.camera = Host.Add<CameraControl>("Main Camera", root).gameObject).AddComponent<Camera>().tag = "MainCamera";
        w.sound = Host.Add<AudioSource>("Managers", root);
        // Gives one AudioClip per SoundType name, in enum order, so Say can name the clip the
        // AudioSource holds.
        w.sound.gameObject.AddComponent<SoundManager>().clips = Enum.GetNames(typeof(SoundType)).Select(n => new AudioClip { name = n }).ToArray();
        window.AddComponent<CreateNumberEx>().numberText = Host.Add<Text>("number", pre);
        (w.ball = Host.Make("Ball", ballParent)).tag = "player";
        w.ball.transform.localScale = Vector3.one * 2 * R;
        w.ball.AddComponent<MeshRenderer>().sharedMaterial = Host.Mat("ball");
        w.ball.AddComponent<MeshCollider>();
        w.rig = w.ball.AddComponent<Rigidbody>();
        w.player = w.ball.AddComponent<PlayerControl>();
        (w.player.splashParticle = Host.Make("splash", pre)).AddComponent<MeshRenderer>().sharedMaterial = Host.Mat("splash");
        (w.player.sprintParticle = Host.Make("sprint", w.ball.transform)).SetActive(false);
        return w;
    }

    public static World Build()
    {
        // The prefab root stays inactive, so pieces kept there never run. The scene root is
        // switched on only at the end of Build, after every field below is set, so its components
        // wake with the scene complete.
        Transform pre = Host.Root("Prefabs").transform, root = Host.Root("HelixJump").transform;
        HelixJump_StartGame game = Host.Add<HelixJump_StartGame>("StartGame", root);
        Transform g = game.transform;
        World w = Common(root, pre, g, Host.Make("GameWindow", g));
        w.start = game.gameObject;
        w.ball.transform.position = new Vector3(0, 2 + R, -1.5f);
        w.camera.transform.position = new Vector3(0, 8, -12);
        // With gravity off, the only landing handled here is Step's test against the layer below.
        w.rig.useGravity = false;
        w.ball.AddComponent<SkinSys>().playerBody = w.ball.GetComponent<MeshRenderer>();
        // Sets four non-public fields of HelixJump_StartGame by reflection, deactivating each
        // object first. A field name that doesn't match makes GetField return null and SetValue
        // throw.
        foreach (var (f, o) in new[] { ("startObj", w.startObj = Host.Make("StartScreen", g)), ("mainWindow", w.mainWindow), ("skyCamera", w.skyCamera = Host.Make("SkyCamera", g)), ("qiuObj", w.ball) })
        {
            o.SetActive(false);
            typeof(HelixJump_StartGame).GetField(f, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, o);
        }
        // In the skin table, column 2 holds the icon name and column 5 the material name. tints is
        // indexed by row, so the table may have at most five rows.
        var skins = Host.Table("HelixJump", "Data/Skin.tsv");
        Color[] tints = { Color.white, Color.red, new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 0.8f, 0) };
        game._skinConfig = Config<HelixJump_SkinConfig>("Skin.tsv");
        (game._skinImageConfig = ScriptableObject.CreateInstance<HelixJump_SkinImageConfig>()).listSkinImage = skins.Select(r => new Sprite { name = r[2] }).ToList();
        (game._skinMaterialListConfig = ScriptableObject.CreateInstance<HelixJump_SkinMaterialListConfig>()).listSkinMaterial
            = skins.Select((r, i) => new Material { name = r[5], color = tints[i] }).ToList();
        w.missions = Config<HelixJump_MissionConfig>("Mission.tsv");
        // Makes three scene material sets. Their chassis colours are tints 2 to 4 (blue, green,
        // gold) and their barriers are red, black and red.
        w.sound.gameObject.AddComponent<SceneMatrialSetting>().sm = new[] { Color.red, Color.black, Color.red }
            .Select((c, i) => new SceneMaterialInfo { chassisColor = tints[i + 2], barrierColor = c }).ToArray();
        (w.success = Host.Make("SuccessWindow", root)).SetActive(false);
        w.sound.gameObject.AddComponent<UIManager>().windows = new[] { w.success };

        CenterPillar t = w.tower = Host.Add<CenterPillar>("Tower", root);
        t.transform.localScale = Vector3.one * 1000;
        t.isRotate = true;
        (t.groundTrigger = Host.Make("ground", pre)).AddComponent<GroundTrigger>();
        Type b = typeof(BarrierTrigger), c = typeof(ChassisTrigger);
        // GetComponentInChildren needs true here because the prefab root is inactive, so the
        // default search would skip the end trigger.
        GameObject end = Piece(pre, "end", 1, typeof(TheEndTrigger));
        end.GetComponentInChildren<TheEndTrigger>(true).particle_lihua = Host.Make("firework", pre);
        // The end piece is the last chassis prefab.
        t.chassisPrefabs = new[] { Piece(pre, "chassis_1", 3, c), Piece(pre, "chassis_2", 2, c), end };
        t.sectorPrefabs = new[] { Piece(pre, "sector_1", 1, b), Piece(pre, "sector_2", 1, b) };
        t.boxPrefabs = Piece(pre, "box", 1, b);
        t.spinePrefabs = new[] { Piece(pre, "spine", 1, b), Piece(pre, "short_spine", 1, b, typeof(ShortSpineShrinke)) };
        t.spinePrefabs[1].GetComponentInChildren<ShortSpineShrinke>(true).speed = 0.5f;
        t.reachPrefabs = new[] { Piece(pre, "reach", 1, b), Piece(pre, "fan", 1, b, typeof(FanRotate)) };
        t.jewelPrefabs = Piece(pre, "jewel", 1, typeof(JewelTrigger));
        t.levelConfig = Config<HelixJump_LevelConfig>("Level.tsv");
        // Range(1, 20) loads Level_1.tsv through Level_20.tsv; any missing file throws.
        t._LevelConfig_1 = Enumerable.Range(1, 20).Select(i => Config<HelixJump_LevelConfig_1>("Level_" + i + ".tsv")).ToArray();
        (t.pillar = w.pillar = Piece(root, "pillar", 2)).SetActive(false);
        root.gameObject.SetActive(true);
        return w;
    }

    /// <summary>
    /// The endless scene has no start screen or reflection wiring. The ball starts R above y 91 and
    /// the camera sits at y 100.
    /// </summary>
    public static World BuildEndless()
    {
        Transform pre = Host.Root("Prefabs").transform, root = Host.Root("HelixJump endless").transform;
        World w = Common(root, pre, root, Host.Make("GameWindow", root));
        w.camera.transform.position = new Vector3(0, 100, -10);
        w.ball.transform.position = new Vector3(0, 91 + R, -1.5f);
        w.endless = Host.Add<PillarControl>("Tower", root);
        (w.endless.groundEmpty = Host.Make("groundEmpty", pre)).AddComponent<GroundCreateSector>().sectorPrefabs = Piece(pre, "sector", 1);
        (w.endless.groundStart = Host.Make("groundStart", pre)).AddComponent<GroundTrigger>();
        w.endless.groundEmpty.AddComponent<GroundTrigger>();
        Piece(w.endless.groundStart.transform, "platform", 4);
        root.gameObject.SetActive(true);
        return w;
    }

    static Transform[] Kids(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();

    // Each piece: name, ~ if it swings, angle, then its first part's colour, height/x turn once moved, and +things on it.
    static string Layers(World w) => string.Concat(Kids(w.tower.transform).Select(l => $"\n  y {l.position.y:F0} turn {l.localEulerAngles.y:F0}:" + string.Concat(Kids(l).Select(p =>
        $" {p.name.Replace("(Clone)", "")}{(p.GetComponent<BarrierRotate>() ? "~" : "")}@{p.localEulerAngles.y:F1}" + string.Concat(Kids(p).Take(1).Select(q =>
            Hex(q.GetComponent<MeshRenderer>().material.color) + (q.localPosition.y != 0 || q.localEulerAngles.x != 0 ? $" {q.localPosition.y:F2}/{q.localEulerAngles.x:F0}" : "")
            + (q.childCount > 0 ? "+" + q.childCount : "")))))));

    /// <summary>
    /// For each sector, an inactive one prints '.' before anything else is tested; then a sector
    /// with no children prints 'x', and otherwise its first child's tag chooses between C and B.
    /// </summary>
    static string Rings(World w) => string.Concat(Kids(w.endless.transform).Select(r => $"\n  y {r.position.y:F0} " + (r.GetComponent<GroundCreateSector>()
        ? string.Concat(Kids(r).Select(s => !s.gameObject.activeSelf ? '.' : s.childCount == 0 ? 'x' : s.GetChild(0).tag == "chassis" ? 'C' : 'B')) : "start platform")));

    /// <summary>
    /// Returns true so it can end an &amp;&amp; chain or be returned as "handled".
    /// </summary>
    static bool Print(string s)
    {
        Console.WriteLine(s);
        return true;
    }

    static bool Show(World w) => Print($"start screen {w.startObj.activeSelf} game window {w.mainWindow.activeSelf} sky camera {w.skyCamera.activeSelf} ball {w.ball.activeSelf}; "
        + $"level {w.tower.currentLevel} FirstGame {ConstantMgr.Instance.FirstGame} LevelCustoms {ConstantMgr.Instance.LevelCustoms} jewels {PlayerPrefs.GetInt("HelixJump_KeyJewel")} "
        + $"material count {PlayerPrefs.GetInt(SceneMatrialSetting.Key_MaterialCount)} play count {PlayerPrefs.GetInt(ConstantMgr.Key_PlayGameTimes)}; "
        + $"tower turn {w.tower.transform.localEulerAngles.y:F1} pillar {w.pillar.transform.localEulerAngles.y:F1}{Layers(w)}");

    public static int Run(string[] args)
    {
        // Makes F formats print dots, and lets float.Parse in the wait command read them.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        World w = args.Length > 0 && args[0] == "endless" ? BuildEndless() : Build();
        // Handles only "state"; anything else returns false, so Host falls back to its shared
        // commands.
        Func<string[], bool> rings = c => c[0] == "state" && Print($"tower y {w.endless.transform.position.y:F0} turn {w.endless.transform.localEulerAngles.y:F0} "
            + $"camera y {w.camera.transform.position.y:F1} ball y {w.ball.transform.position.y:F1} score {ScoreMgr.Instance.Score} (C chassis, B barrier, . gap, x broken){Rings(w)}");
        if (w.endless)
        {
            rings(new[] { "state" });
            return Host.Loop(rings);
        }
        // The state is dumped both as built and after ten startup frames.
        Show(w);
        w.Step(10);
        Show(w);
        return Host.Loop(c => Command(w, c));
    }

    /// <summary>
    /// Returns true when it handles a command and false to hand it to Host's shared commands.
    /// frame, wait and drag are caught here so that Step's landing test also runs.
    /// </summary>
    static bool Command(World w, string[] c)
    {
        // n is the second word as a number, defaulting to 1. k is barrierNum read before the
        // command acts.
        int n = c.Length > 1 && int.TryParse(c[1], out int v) ? v : 1, k = w.player.barrierNum;
        HelixJump_StartGame game = HelixJump_StartGame.Instance;
        // hit is resolved for every command. For barrier it is the barrier in layer k. For gem it
        // is the first jewel among layers k to k+19, where layers past the end give null and are
        // skipped. For anything else it is the end trigger of the last layer, which the skin
        // command also reads for its bottom colour.
        Component hit = c[0] == "barrier" ? w.Part<BarrierTrigger>(k) : c[0] == "gem" ? Enumerable.Range(k, 20).Select(w.Part<JewelTrigger>).FirstOrDefault(j => j)
            : w.Part<TheEndTrigger>(w.tower.transform.childCount - 1);
        switch (c[0])
        {
            case "frame": w.Step(n); return true;
            // Converts seconds to frames: wait 0.5 gives 0.5 / (1 / 60) = 30 frames.
            case "wait": w.Step((int)Math.Round(float.Parse(c[1]) / Host.Dt)); return true;
            // Host.Drag runs its own three frames without the landing test; the Step after it adds
            // one frame that has the test.
            case "drag": Host.Drag(n); w.Step(1); break;
            case "tap": w.Tap(); break;
            case "land": case "pass": case "fall":
                // land places the ball R above the layer and takes no frame. pass and fall place
                // it 0.2 below with no contact and then run two frames, so the game notices the
                // drop.
                if (!w.Land(c[0] == "land" ? R : -0.2f)) return Print("nothing below");
                w.Step(c[0] == "land" ? 0 : 2);
                break;
            case "barrier": case "gem": case "end":
                if (!hit) return Print("no " + c[0] + " below");
                // A jewel is entered as a trigger, while barriers and the end are reported as
                // collisions.
                if (c[0] == "gem") EngineHost.TriggerEnter(hit.gameObject, w.ball);
                else EngineHost.Collide(hit.gameObject, w.ball);
                w.Step(1);
                break;
            case "next": w.success.SetActive(false); w.tower.NextLevel(); w.Step(1); break;
            case "revive": w.player.Revive(); w.Step(1); break;
            // on runs ten frames, the same as after Build.
            case "off": case "on": w.start.SetActive(c[0] == "on"); w.Step(c[0] == "on" ? 10 : 1); break;
            case "state": break;
            case "buy": ExpendMgr.Instance.Buy(n, ok => Print($"buy {n}: {ok}")); break;
            // The date must be in yyyy-MM-dd form; any other form throws FormatException.
            case "signin": return Print($"signin {c[1]}: " + DateTimeMgr.Instance.SignInJudge(DateTime.ParseExact(c[1], "yyyy-MM-dd", null)));
            case "mission": return Print($"mission {n}: " + (w.missions.GetMissionInfo(n) == null ? "none" : "found"));
            case "texture":
                w.tower.PillarSpriteSet(new Texture2D { name = "stripes" });
                return Print("pillar textures: " + string.Join(" ", w.pillar.GetComponentsInChildren<MeshRenderer>().Select(r => r.material.mainTexture.name)));
            case "skin":
                // The skin type is n and the second number (default 1) is the index within that
                // type.
                SkinIndex index = new SkinIndex(n, c.Length > 2 ? int.Parse(c[2]) : 1);
                HelixJump_SkinItemInfo s = game._skinConfig.GetSkinInfo(index);
                SkinSys.Instance.SetSkinMaterial(index);
                w.Step(1);
                Print($"skin {n}-{s.index} price {s.num} icon {game._skinImageConfig.GetSkinIcon(s.iconName)?.name}, unknown icon null {game._skinImageConfig.GetSkinIcon("none") == null}: ball"
                    + $"{Hex(w.player.ParticleColorUpdate())} bottom{Hex(hit.GetComponent<MeshRenderer>().material.color)}; type {n}: {string.Join(",", game._skinConfig.GetSkinGroupInfo(n).Select(i => i.index))}");
                break;
            default: return false;
        }
        w.Say(c[0]);
        // Contains is negated, so commands outside the list return true with no dump. Show also
        // returns true, so every case that reaches this point counts as handled.
        return !"state tap drag barrier end next revive off on".Split(' ').Contains(c[0]) || Show(w);
    }
}
