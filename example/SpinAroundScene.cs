/*
 * Builds the SpinAround scene. It first reads the stage, obstacle and skin tables and makes one
 * road prefab per stage, with a finish trigger at the stage's length. Beside each road it makes a
 * GenerateRoad object holding the configs and that road, to fill it on the first frame. It then
 * builds Launch with an inactive sceneStart that holds the road manager, player, following camera,
 * environment sets and UI, and switches the root on. Handle turns each text command into input, a
 * reported trigger contact, or a call into the game's managers, then prints State, whose road
 * section appears only while sceneStart is active.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using SpinAround;

/// <summary>
/// SpinAround built in code: Launch with sceneStart under it, the obstacle prefabs, and a road prefab a stage,
/// filled from the tables by the editor tool GenerateRoad on the first frame.
/// </summary>
public static class SpinAroundScene
{
    /// <summary>
    /// Holds the objects that Handle and State read after Build.
    /// </summary>
    public class World
    {
        public Launch launch;
        public GameObject sceneStart, resultDlg;
        public RoadMgr roads;
        public Player player;
        public CameraFollow cam;
        public EnvironmentSetting env;
        public LevelProgress progress;
    }

    public static World Build()
    {
        World w = new World();
        StageConfig stages = Config<StageConfig>("stage.tsv");
        obstacleTypeConfig types = Config<obstacleTypeConfig>("obstacleType.tsv");
        obstacleConfig obstacles = Config<obstacleConfig>("obstacle.tsv");
        List<List<string>> skins = Host.Table("SpinAround", "skin.tsv");
        Material mat = Host.Mat("Obstacle");

        Transform prefabs = Host.Root("Prefabs").transform, editor = Host.Root("GenerateRoad").transform;
        obstacleListConfig obstacleList = New<obstacleListConfig>();
        // Makes one obstacle prefab per obstacleType row, named from column 2. All of them share
        // mat, so the environment's colour on mat shows on every obstacle.
        obstacleList.listObstaclePrefab = Host.Table("SpinAround", "obstacleType.tsv").Select(row => Obstacle(row[2], prefabs, mat)).ToList();
        GameObject effect = Host.Make("FinishEffect", prefabs);
        roadListConfig roadList = New<roadListConfig>();
        roadList.listRoadPrefab = new List<GameObject>();
        // Stage ids run from 1 to GetStageNum inclusive, one road prefab and one GenerateRoad
        // each.
        for (int id = 1; id <= stages.GetStageNum(); id++)
        {
            StageInfo info = stages.GetStageInfo(id);
            GameObject road = Host.Make(info.stageName, prefabs);
            road.AddComponent<RoadClip>().obstacle = Host.Make("Obstacles", road.transform).transform;
            FnishLevelTrigger finish = Host.Add<FnishLevelTrigger>("Finish", road.transform);
            // The finish trigger sits at z equal to the stage's length along the road.
            finish.transform.localPosition = new Vector3(0, 0, info.length);
            finish.finishEffect = effect;
            roadList.listRoadPrefab.Add(road);
            GenerateRoad gen = Host.Add<GenerateRoad>(info.stageName, editor);
            gen.stageId = id; gen.stageConfig = stages; gen.obConfig = obstacles; gen.obTypeConfig = types; gen.obListConfig = obstacleList; gen.roadClip = road;
        }
        // The generator root is switched on only after every GenerateRoad has its fields.
        editor.gameObject.SetActive(true);

        Transform root = Host.Root("SpinAround").transform;
        Launch launch = w.launch = Host.Add<Launch>("Launch", root);
        launch._skinConfig = Config<SkinConfig>("skin.tsv");
        launch._skinImageConfig = New<SkinImageConfig>();
        launch._skinImageConfig.listSkinImage = skins.Select(row => new Sprite { name = row[2] }).ToList();
        launch._skinMaterialListConfig = New<SkinMaterialListConfig>();
        launch._skinMaterialListConfig.listSkinMaterial = skins.Select(row => Host.Mat(row[5])).ToList();
        // sceneStart starts inactive under Launch; State skips the road details until it is
        // active.
        launch.sceneStart = w.sceneStart = Host.Make("sceneStart", launch.transform);
        w.sceneStart.SetActive(false);
        Transform start = w.sceneStart.transform;

        w.roads = Host.Add<RoadMgr>("RoadMgr", start);
        // RorateContorl sits on the RoadMgr object; Road reads its targetCy to find the current
        // road.
        w.roads.gameObject.AddComponent<RorateContorl>().rotateSpeed = 60;
        w.roads.roadListConfig = roadList; w.roads.stageConfig = stages;
        w.player = Host.Add<Player>("Player", start);
        w.player.gameObject.AddComponent<BoxCollider>().gameObject.layer = Layer.Player;
        w.cam = Host.Add<Camera>("Main Camera", start).gameObject.AddComponent<CameraFollow>();
        w.cam.orgCameraTrans = Host.Make("orgCameraTrans", start).transform;
        // The camera and its original-position marker start at the same local point.
        w.cam.transform.localPosition = w.cam.orgCameraTrans.localPosition = new Vector3(0, 4, -8);
        w.cam.target = w.player.transform;
        w.env = Host.Add<EnvironmentSetting>("EnvironmentSetting", start);
        w.env.skyBox = w.cam.gameObject.AddComponent<Skybox>(); w.env.obstacleMaterial = mat;
        w.env.listEnvSet = new List<EnvSet> { Env("Sky_Day", Color.red, Color.white), Env("Sky_Dusk", Color.yellow, new Color(1, 0.5f, 0)), Env("Sky_Night", Color.white, Color.black) };

        UIMgr ui = Host.Add<UIMgr>("UI", start);
        PlayingWindow window = Host.Add<PlayingWindow>("PlayingWindow", ui.transform);
        LevelProgress bar = w.progress = window._levelProgress = Host.Add<LevelProgress>("LevelProgress", window.transform);
        bar.beforeLevel = Host.Add<Text>("beforeLevel", bar.transform);
        bar.currentLevel = Host.Add<Text>("currentLevel", bar.transform);
        bar.sliderImage = Host.Add<Image>("slider", bar.transform);
        bar.curImage = Host.Add<Image>("finishMark", bar.transform);
        // The finish mark starts fully transparent; State prints its alpha.
        bar.curImage.color = new Color(1, 1, 1, 0);
        // The result dialog is the only dialog UIMgr holds, and it starts hidden.
        ui.dlgs = new List<GameObject> { (w.resultDlg = Host.Make("ResultDlg", ui.transform)) };
        w.resultDlg.SetActive(false);
        root.gameObject.SetActive(true);
        return w;
    }

    static T New<T>() where T : ScriptableObject => ScriptableObject.CreateInstance<T>();

    /// <summary>A config filled through reset, as the editor's import does.</summary>
    static T Config<T>(string file) where T : AbstractConfig
    {
        T config = New<T>();
        config.reset(Host.Table("SpinAround", file));
        return config;
    }

    /// <summary>An obstacle prefab: the turning item, its block (kills) and its score point.</summary>
    static GameObject Obstacle(string name, Transform prefabs, Material mat)
    {
        // Each obstacle is a turning item with two children: Block, which carries the
        // ObstacleTrigger and the renderer, and Point, which carries the score trigger kept in
        // sPoint.
        ObstacleItem item = Host.Add<ObstacleItem>(name, prefabs);
        Host.Add<ObstacleTrigger>("Block", item.transform).gameObject.AddComponent<MeshRenderer>().sharedMaterial = mat;
        item.sPoint = Host.Add<ScorePointTrigger>("Point", item.transform);
        return item.gameObject;
    }

    static EnvSet Env(string sky, Color obstacle, Color fog) => new EnvSet { skyMaterial = Host.Mat(sky), obstacleColor = obstacle, fogColor = fog };

    public static GameObject Road(World w) => w.roads.GetComponent<RorateContorl>().targetCy;

    public static int Run(string[] args)
    {
        World w = Build();
        Console.WriteLine("SpinAround: Launch loads for 8 frames (`frame 8`), `tap` plays:\n" + State(w));
        return Host.Loop(c => Handle(w, c));
    }

    /// <summary>Runs a command, then prints the state.</summary>
    static bool Handle(World w, string[] c)
    {
        SceneControl sc = SceneControl.Instance;
        // arg defaults to 0 here, and gold and buy use it as given.
        int arg = c.Length > 1 && int.TryParse(c[1], out int v) ? v : 0;
        string say = "";
        switch (c[0])
        {
            case "state": break;
            // A tap is a drag of 0: press, one frame, no move, release.
            case "tap": Host.Drag(0); break;
            case "point":
                // Picks the first score point not yet triggered. When every point is done, p is
                // null, the ?. leaves the index blank, and Touch answers "none left".
                ScorePointTrigger p = w.roads.Spoints.FirstOrDefault(t => !t._struct.isTrigger);
                say = Touch(w, p, "passed point " + p?._struct.index);
                break;
            case "obstacle":
                ObstacleTrigger b = Road(w).GetComponentInChildren<ObstacleTrigger>();
                say = Touch(w, b, "hit " + b?.transform.parent.name);
                break;
            case "finish":
                FnishLevelTrigger f = Road(w).GetComponentInChildren<FnishLevelTrigger>();
                // The saved level is read from PlayerPrefs after the finish trigger, along with
                // how many children the finish object has.
                say = Touch(w, f, "finish") + ", saved level " + PlayerPrefs.GetInt("SpinAround_Key_curLevel") + ", effect " + f.transform.childCount;
                break;
            case "next": UIMgr.Instance.OnNextBtn(); break;
            case "continue": sc.isContinue = true; sc.StartPlayerGame(); break;
            case "restart": sc.ReStartGame(); UIMgr.Instance.OnNextBtn(); break;
            // Writes the stored gold, then calls GoldMgr.Init.
            case "gold": PlayerPrefs.SetInt("SpinAround_Key_Gold", arg); GoldMgr.Instance.Init(); break;
            // say is set inside the callback, so the purchase result is printed only if Buy calls
            // back before the state line is written.
            case "buy": ExpendMgr.Instance.Buy(arg, ok => say = "buy " + arg + ": " + (ok ? "paid" : "refused")); break;
            default: return false;
        }
        Console.WriteLine((say.Length > 0 ? say + "\n" : "") + State(w));
        return true;
    }

    /// <summary>The contact a physics engine reports.</summary>
    static string Touch(World w, Component target, string done)
    {
        // Uses Unity's bool test, so a missing target reports no contact.
        if (target) EngineHost.TriggerEnter(target.gameObject, w.player.gameObject);
        return target ? done : "none left";
    }

    /// <summary>
    /// Prints up to two decimals with trailing zeros dropped: 1.50 gives "1.5" and 3 gives "3".
    /// </summary>
    static string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

    static string State(World w)
    {
        SceneControl sc = SceneControl.Instance;
        // The road is looked up only while sceneStart is active; otherwise the line stops after
        // the shared fields.
        GameObject road = w.sceneStart.activeSelf ? Road(w) : null;
        string s = $"sceneStart {w.sceneStart.activeSelf} | first entry {Launch.isFirstEnterGame} | level {sc.CurLevel} | best {sc.historyMaxScore}"
            + $" | gold {PlayerPrefs.GetInt("SpinAround_Key_Gold")} | skin {SkinMgr.Instance.curSkin?.iconName} | sound {SoundManager.Instance.isOpen}";
        if (!road) return s;
        LevelProgress bar = w.progress;
        return s + $"\nroad {road.name} (stage {w.roads.GetCurRoadIndex()}, {w.roads.Spoints.Count} points) | speed {F(w.player.speed)} | playing {sc.isPlaying}"
            + $" | z {F(w.player.transform.position.z)} | score {sc.PlayScore} | combo {w.roads.comBoNum} | camera {w.cam.transform.position}\nroad angle "
            + F(road.transform.localEulerAngles.z) + " | obstacles " + string.Join(" ", road.GetComponentsInChildren<ObstacleItem>().Select(o => F(o.transform.localEulerAngles.z)))
            + $"\nbar {bar.beforeLevel.text} -> {bar.currentLevel.text} fill {F(bar.sliderImage.fillAmount)} mark {bar.curImage.color.a} | result dialog {w.resultDlg.activeSelf}"
            + $" | {w.env.skyBox.material.name} fog {RenderSettings.fogColor} obstacles {w.env.obstacleMaterial.color}";
    }
}
