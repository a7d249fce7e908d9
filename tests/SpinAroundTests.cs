/*
 * Runs the SpinAround scene frame by frame through EngineHost and checks its gameplay: staged
 * loading, road building per level, tapping and dragging, scoring, obstacles, finishing, the
 * progress bar, the camera, environments, config tables and gold spending. Each test calls
 * Fresh.Reset before it sets any PlayerPrefs or builds the scene. Frames are advanced by hand, so
 * the count passed to EngineHost decides which start-up stage has run. Started, Touch and On share
 * the World returned by SpinAroundScene.Build, and the shared play state is read through
 * SceneControl.Instance.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SpinAround;
using SkinIndex = SpiralRush.SkinIndex;
using UnityEngine;
using Xunit;
using World = SpinAroundScene.World;

public class SpinAroundTests
{
    /// <summary>
    /// Saved-preference keys for the current level, the best score and gold. The best score is
    /// stored as a string and the other two as ints, matching how the tests read them.
    /// </summary>
    const string LevelKey = "SpinAround_Key_curLevel", BestKey = "SpinAround_Key_historyMaxScore", GoldKey = "SpinAround_Key_Gold";

    static SceneControl Sc => SceneControl.Instance;

    /// <summary>The scene loaded: the roads filled on frame 1, sceneStart on at 7, the road built at 8.</summary>
    static World Started()
    {
        World w = SpinAroundScene.Build();
        EngineHost.Frames(8);
        return w;
    }

    /// <summary>
    /// Makes the player's collider enter the target's trigger, so score points, obstacles and the
    /// finish can be hit without moving the player.
    /// </summary>
    static void Touch(World w, Component target) => EngineHost.TriggerEnter(target.gameObject, w.player.gameObject);

    /// <summary>
    /// Returns the first component of type T under the current level's road, such as its first
    /// obstacle or its finish trigger.
    /// </summary>
    static T On<T>(World w) => SpinAroundScene.Road(w).GetComponentInChildren<T>();

    [Fact]
    public void LaunchLoadsInStagesBeforeSceneStart()
    {
        Fresh.Reset();
        PlayerPrefs.SetInt(LevelKey, 3);
        PlayerPrefs.SetString(BestKey, "42");
        PlayerPrefs.SetInt("SpinAround_Key_Sound", 0);
        World w = SpinAroundScene.Build();
        // Six frames stop one frame short of the stage that shows sceneStart, so the saved values
        // are loaded but the start screen is still hidden.
        EngineHost.Frames(6);
        Assert.Equal(1, PlayerPrefs.GetInt("SpinAround_Key_FirstEnterGame"));
        Assert.True(Launch.isFirstEnterGame);
        Assert.Equal(3, Sc.CurLevel);
        Assert.Equal(42, Sc.historyMaxScore);
        // No skin was saved, so the default icon is ball_1.
        Assert.Equal("ball_1", SkinMgr.Instance.curIcon.name);
        // Sound is still on at frame 6 even though the saved flag is 0; the seventh frame applies
        // the flag and also shows sceneStart.
        Assert.True(SoundManager.Instance.isOpen);
        Assert.False(w.sceneStart.activeSelf);
        EngineHost.Frame();
        Assert.False(SoundManager.Instance.isOpen);
        Assert.True(w.sceneStart.activeSelf);
    }

    [Fact]
    public void RoadMgrBuildsTheLevelsRoad()
    {
        Fresh.Reset();
        World w = Started();
        GameObject road = SpinAroundScene.Road(w);
        // With no saved level the game starts at level 1, which builds Road1 under the roads
        // object.
        Assert.Equal("Road1(Clone)", road.name);
        Assert.Same(w.roads.transform, road.transform.parent);
        // Player speed follows the level: 5 on level 1 and 6 after switching to level 4 below.
        Assert.Equal(5f, w.player.speed);
        // Score points are registered in road order with indexes 0, 1 and 2.
        Assert.Equal(new[] { 0, 1, 2 }, w.roads.Spoints.Select(p => p._struct.index));
        // Each obstacle gets its own rotate speed, and the first one does not spin.
        Assert.Equal(new[] { 0f, 30f, -45f }, road.GetComponentsInChildren<ObstacleItem>().Select(o => o.rotateSpeed));
        w.roads.GenerateLevelRoad(4);
        // Destroy is deferred to the end of the frame, so the old road only compares as false
        // after a frame has run.
        EngineHost.Frame();
        Assert.False(road);
        Assert.Equal("Road4(Clone)", SpinAroundScene.Road(w).name);
        Assert.Equal(6f, w.player.speed);
    }

    [Fact]
    public void LevelsPastTheRoadsLoopFrom16()
    {
        Fresh.Reset();
        World w = SpinAroundScene.Build();
        // Setting these launch fields before the first frames makes the game start at level 20, as
        // the Road20 check shows.
        w.launch.isOpen = true;
        w.launch.index = 20;
        EngineHost.Frames(8);
        Assert.Equal("Road20(Clone)", SpinAroundScene.Road(w).name);
        // Past level 20 the roads cycle through 16 to 19: levels 21, 22, 23 and 24 use roads 16,
        // 17, 18 and 19, and level 25 wraps back to 16.
        foreach (int stage in new[] { 16, 17, 18, 19, 16 })
        {
            // Each step raises the level first and then builds the road for the new level.
            Sc.AddCurLevel();
            Sc.EnterNextLevel();
            Assert.Equal(stage, w.roads.GetCurRoadIndex());
            Assert.Equal("Road" + stage + "(Clone)", SpinAroundScene.Road(w).name);
        }
        // Five steps from 20 reach level 25 even though the road index wrapped.
        Assert.Equal(25, Sc.CurLevel);
    }

    [Fact]
    public void TapStartsPlayAndThePlayerRunsAlongZ()
    {
        Fresh.Reset();
        World w = Started();
        bool raised = false;
        // The handler records whether score and coins were already zero when the start event
        // fired, so the 4 points and 2 jewels added below must be cleared before the event is
        // raised.
        Sc.onStartGame += () => raised = Sc.PlayScore == 0 && Sc.PlayCoin == 0;
        Sc.AddScore(4);
        Sc.AddJewel(2);
        // Before any tap a whole second passes without the player moving.
        EngineHost.RunFor(1);
        Assert.Equal(0f, w.player.transform.position.z);
        Input.SetMouseButton(0, true);
        EngineHost.Frame();
        Assert.True(Sc.isPlaying && raised);
        float z = w.player.transform.position.z;
        EngineHost.RunFor(1);
        // At speed 5, one second moves the player 5 units along z, compared to 3 decimals.
        Assert.Equal(z + 5f, w.player.transform.position.z, 3);
    }

    [Fact]
    public void DragTurnsTheRoadAndObstaclesSpinAtTheirSpeed()
    {
        Fresh.Reset();
        World w = Started();
        // A zero drag starts the round without turning the road, so the reference angle is read
        // while obstacles are running.
        Host.Drag(0);
        Transform road = SpinAroundScene.Road(w).transform;
        ObstacleItem[] items = road.GetComponentsInChildren<ObstacleItem>();
        float turned = items[1].transform.localEulerAngles.z;
        Host.Drag(100);
        // A drag of 100 turns the road by -10 degrees, which reads as 350.
        Assert.Equal(350f, road.localEulerAngles.z, 2);
        Assert.Equal(60f, items[0].transform.localEulerAngles.z, 2);
        // The obstacle with speed 30 advances 1.5 degrees over the frames the drag takes.
        Assert.Equal(turned + 1.5f, items[1].transform.localEulerAngles.z, 2);
    }

    [Fact]
    public void ScorePointsScoreOnceAndCountCombos()
    {
        Fresh.Reset();
        World w = Started();
        List<ScorePointTrigger> points = w.roads.Spoints;
        Touch(w, points[0]);
        // A second touch of the same point adds nothing, and isTrigger marks the point as used.
        Touch(w, points[0]);
        Assert.True(points[0]._struct.isTrigger);
        Assert.Equal(1, Sc.PlayScore);
        // Point 2 after point 0 scores a plain 1 and leaves comBoNum at 0.
        Touch(w, points[2]);
        Assert.Equal(0, w.roads.comBoNum);
        Assert.False(w.roads.CheckComboState(points[2]._struct.index, out _));
        Assert.Equal(2, Sc.PlayScore);
        // Point 1 then counts as a combo: comBoNum becomes 1 and the touch is worth 2, so the
        // score goes from 2 to 4.
        Touch(w, points[1]);
        Assert.Equal(1, w.roads.comBoNum);
        Assert.Equal(4, Sc.PlayScore);
    }

    [Fact]
    public void BestScoreIsSavedOnlyWhenBeaten()
    {
        Fresh.Reset();
        PlayerPrefs.SetString(BestKey, "2");
        World w = Started();
        Touch(w, w.roads.Spoints[0]);
        // A score of 1 does not beat the saved 2, so the saved string is unchanged.
        Assert.Equal("2", PlayerPrefs.GetString(BestKey));
        // Point 1 right after point 0 is worth 2, so the score reaches 3, beats 2 and is saved at
        // once.
        Touch(w, w.roads.Spoints[1]);
        Assert.Equal(3, Sc.historyMaxScore);
        Assert.Equal("3", PlayerPrefs.GetString(BestKey));
    }

    [Fact]
    public void HittingAnObstacleStopsThePlayerAndEndsTheRound()
    {
        Fresh.Reset();
        World w = Started();
        // The zero drag starts the round, so the hit has a running player to stop.
        Host.Drag(0);
        ObstacleTrigger block = On<ObstacleTrigger>(w);
        Touch(w, block);
        float z = w.player.transform.position.z;
        // A full second after the hit the player has not moved, play is off and the obstacle is
        // hidden.
        EngineHost.RunFor(1);
        Assert.False(Sc.isPlaying);
        Assert.False(block.gameObject.activeSelf);
        Assert.Equal(z, w.player.transform.position.z);
    }

    [Fact]
    public void ContinueKeepsTheScoreAndRestartBeginsANewRound()
    {
        Fresh.Reset();
        World w = Started();
        Host.Drag(0);
        Touch(w, w.roads.Spoints[0]);
        Touch(w, On<ObstacleTrigger>(w));
        // With isContinue set, StartPlayerGame resumes the round and keeps the score of 1.
        Sc.isContinue = true;
        Sc.StartPlayerGame();
        Assert.True(Sc.isPlaying);
        Assert.Equal(1, Sc.PlayScore);
        Touch(w, On<ObstacleTrigger>(w));
        // ReStartGame clears the continue flag and the score, and the next button starts a fresh
        // round at z 0.
        Sc.ReStartGame();
        Assert.False(Sc.isContinue);
        Assert.Equal(0, Sc.PlayScore);
        UIMgr.Instance.OnNextBtn();
        Assert.True(Sc.isPlaying);
        Assert.Equal(0f, w.player.transform.position.z);
        // The default GetComponentsInChildren counts only active objects, so the obstacle hidden
        // by the earlier hits must be active again.
        Assert.Equal(3, SpinAroundScene.Road(w).GetComponentsInChildren<ObstacleTrigger>().Length);
    }

    [Fact]
    public void FinishAdvancesTheLevelOnceAndShowsTheResult()
    {
        Fresh.Reset();
        World w = Started();
        Host.Drag(0);
        FnishLevelTrigger finish = On<FnishLevelTrigger>(w);
        Touch(w, finish);
        // The second touch adds nothing: the level rises once, from 1 to 2, and is saved.
        Touch(w, finish);
        float z = w.player.transform.position.z;
        EngineHost.RunFor(1);
        Assert.Equal(2, Sc.CurLevel);
        Assert.Equal(2, PlayerPrefs.GetInt(LevelKey));
        Assert.Equal(z, w.player.transform.position.z);
        Assert.True(w.resultDlg.activeSelf);
        // Finishing makes the current-level image fully opaque.
        Assert.Equal(1f, w.progress.curImage.color.a);
        // Only one child is under the finish after both touches.
        Assert.Equal(1, finish.transform.childCount);
    }

    [Fact]
    public void ProgressBarShowsTheLevelsAndFillsWithZ()
    {
        Fresh.Reset();
        World w = Started();
        // On level 1 the bar's labels read 1 and 2.
        Assert.Equal("1", w.progress.beforeLevel.text);
        Assert.Equal("2", w.progress.currentLevel.text);
        // Putting the player at z 21 fills half of the bar on the next frame.
        w.player.transform.position = new Vector3(0, 0, 21);
        EngineHost.Frame();
        Assert.Equal(0.5f, w.progress.sliderImage.fillAmount, 3);
        // Finish followed by NextLevel makes the current-level image transparent again.
        w.progress.Finish();
        w.player.NextLevel();
        Assert.Equal(0f, w.progress.curImage.color.a);
    }

    [Fact]
    public void NextLevelBuildsItsRoadAndPlaysFromTheStart()
    {
        Fresh.Reset();
        World w = Started();
        Host.Drag(0);
        // One second of running before the finish shows that the player and the camera are reset
        // afterwards.
        EngineHost.RunFor(1);
        Touch(w, On<FnishLevelTrigger>(w));
        UIMgr.Instance.OnNextBtn();
        Assert.Equal("Road2(Clone)", SpinAroundScene.Road(w).name);
        Assert.Equal(Vector3.zero, w.player.transform.position);
        // The camera is back at its start position (0, 4, -8).
        Assert.Equal(new Vector3(0, 4, -8), w.cam.transform.position);
        Assert.True(Sc.isPlaying);
        Assert.False(w.resultDlg.activeSelf);
        // On level 2 the current label reads 3.
        Assert.Equal("3", w.progress.currentLevel.text);
        Assert.Equal(0f, w.progress.curImage.color.a);
    }

    [Fact]
    public void CameraFollowsThePlayerInXAndZWhilePlaying()
    {
        Fresh.Reset();
        World w = Started();
        w.player.transform.position = new Vector3(2, 1, 10);
        EngineHost.RunFor(1);
        // Before play starts, moving the player leaves the camera where it is.
        Assert.Equal(new Vector3(0, 4, -8), w.cam.transform.position);
        // Speed 0 keeps the player at (2, 1, 10) once play starts, so the camera can settle on it.
        w.player.speed = 0;
        Host.Drag(0);
        EngineHost.RunFor(3);
        // The camera ends at the player's x, a fixed y of 4 and the player's z minus 8, which
        // gives (2, 4, 2). It eases toward that point, hence the tolerance.
        Assert.True((new Vector3(2, 4, 2) - w.cam.transform.position).sqrMagnitude < 1e-4f);
    }

    [Fact]
    public void EnvironmentStartsOnASetAndLStepsRound()
    {
        Fresh.Reset();
        World w = Started();
        List<EnvSet> sets = w.env.listEnvSet;
        // The starting set is found by its sky material, and it is not set 0.
        int picked = sets.FindIndex(s => s.skyMaterial == w.env.skyBox.material);
        Assert.NotEqual(0, picked);
        // Each L press steps to the next of the three sets and wraps around, for example from set
        // 1 to 2, then 0, then back to 1.
        foreach (EnvSet set in new[] { sets[(picked + 1) % 3], sets[(picked + 2) % 3], sets[picked] })
        {
            Input.PressKey(KeyCode.L);
            EngineHost.Frame();
            Assert.Same(set.skyMaterial, w.env.skyBox.material);
            // The fog colour and the obstacle material colour follow the set.
            Assert.Equal(set.fogColor, RenderSettings.fogColor);
            Assert.Equal(set.obstacleColor, w.env.obstacleMaterial.color);
        }
    }

    [Fact]
    public void RoadPrefabsCarryTheirStagesObstaclesFromTheTables()
    {
        Fresh.Reset();
        World w = SpinAroundScene.Build();
        GameObject prefab = w.roads.roadListConfig.listRoadPrefab[1];
        // The prefab has no obstacles, inactive ones included, until the first frame fills it from
        // the tables.
        Assert.Empty(prefab.GetComponentsInChildren<ObstacleItem>(true));
        EngineHost.Frame();
        ObstacleItem[] items = prefab.GetComponentsInChildren<ObstacleItem>(true);
        Assert.Equal(new[] { "Cross(Clone)", "Fan(Clone)", "Bar(Clone)" }, items.Select(o => o.name));
        // The three obstacles sit at z 11, 21 and 31, the fan is turned 180 degrees, and the group
        // holds the speeds 30, -45 and 60.
        Assert.Equal(new[] { 11f, 21f, 31f }, items.Select(o => o.transform.localPosition.z));
        Assert.Equal(180f, items[1].transform.localEulerAngles.z, 2);
        Assert.Equal(new List<float> { 30, -45, 60 }, prefab.GetComponentInChildren<ObstacleGroup>(true).rotateSpeeds);
    }

    [Fact]
    public void ConfigsLookUpAndUnknownNamesGiveNull()
    {
        Fresh.Reset();
        World w = Started();
        // There are twenty stages, and asking for stage 21 gives null rather than wrapping around.
        Assert.Equal(20, w.roads.stageConfig.GetStageNum());
        Assert.Null(w.roads.stageConfig.GetStageInfo(21));
        obstacleTypeConfig types = ScriptableObject.CreateInstance<obstacleTypeConfig>();
        types.reset(Host.Table("SpinAround", "obstacleType.tsv"));
        Assert.Equal("Fan", types.GetTypeInfo((ObstacleType)3).prefabName);
        SkinConfig skins = w.launch._skinConfig;
        // Even when the skin rows are fed in reverse, group 1 comes back as ball_1 then ball_2.
        skins.reset(Host.Table("SpinAround", "skin.tsv").AsEnumerable().Reverse().ToList());
        skins.initDict();
        Assert.Equal(2, skins.ReturnTypeNum());
        Assert.Equal(new[] { "ball_1", "ball_2" }, skins.GetSkinGroupInfo(1).Select(s => s.iconName));
        Assert.Equal("ball_2", skins.GetSkinInfo(new SkinIndex(1, 2)).iconName);
        Assert.Equal("Road3(Clone)", w.roads.roadListConfig.GetRoadPrefab("Road3").name);
        // Lookups are by name, and an unknown name gives null in each of these configs.
        Assert.Null(w.roads.roadListConfig.GetRoadPrefab("Road0"));
        Assert.Null(w.launch._skinImageConfig.GetSkinIcon("none"));
        Assert.Null(w.launch._skinMaterialListConfig.GetMaterial("none"));
        Assert.Null(ScriptableObject.CreateInstance<obstacleListConfig>().GetObstaclePrefab("none"));
        // reset runs under a culture whose decimal separator is a comma, yet the row's 5.5 must
        // still come out as speed 5.5.
        CultureInfo was = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        (comma.NumberFormat.NumberDecimalSeparator, comma.NumberFormat.NumberGroupSeparator) = (",", ".");
        CultureInfo.CurrentCulture = comma;
        w.roads.stageConfig.reset(new List<List<string>> { new List<string> { "1", "Road1", "", "1", "4", "5.5", "42" } });
        CultureInfo.CurrentCulture = was;
        w.roads.stageConfig.initDict();
        Assert.Equal(5.5f, w.roads.stageConfig.GetStageInfo(1).speed);
    }

    [Fact]
    public void BuyPaysFromSavedGoldAndRefusesWhenTooLittle()
    {
        Fresh.Reset();
        PlayerPrefs.SetInt(GoldKey, 300);
        Started();
        List<bool> answers = new List<bool>();
        // Gold comes from the saved key: the first purchase of 200 leaves 100, the second is
        // refused, and the callback gets the answers in call order.
        ExpendMgr.Instance.Buy(200, answers.Add);
        ExpendMgr.Instance.Buy(200, answers.Add);
        Assert.Equal(new[] { true, false }, answers);
        Assert.Equal(100, PlayerPrefs.GetInt(GoldKey));
    }
}
