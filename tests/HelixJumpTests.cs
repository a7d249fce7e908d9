/*
 * Drives the HelixJump game through scenes from HelixJumpScene and checks its rules for layout,
 * scoring, bouncing and smashing, death and revive, jewels, skins, buying, sign-in, missions and
 * the endless tower. Each test calls Fresh.Reset, builds a World and advances it with steps, taps,
 * drags, landings, collisions and trigger entries. It then reads singletons, stored PlayerPrefs
 * keys, components and the hierarchy. Play, Pass and Pieces hold the shared start-up, layer
 * passing and piece lookup.
 */
using System;
using System.Linq;
using HelixJump;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using World = HelixJumpScene.World;

public class HelixJumpTests
{
    /// <summary>
    /// A level above 1 is written into ConstantMgr, with FirstGame = 1, before the build. Ten steps
    /// of start-up come before the tap that starts play.
    /// </summary>
    static World Play(int level = 1)
    {
        if (level > 1) (ConstantMgr.Instance.FirstGame, ConstantMgr.Instance.LevelCustoms) = (1, level);
        World w = HelixJumpScene.Build();
        w.Step(10);
        w.Tap();
        return w;
    }

    /// <summary>
    /// Callers read this before a pass or landing, because later assertions expect these pieces to
    /// be detached or destroyed.
    /// </summary>
    static Transform[] Pieces(World w, int layer) => w.Layer(layer).GetComponentsInChildren<MeshRenderer>().Select(r => r.transform).ToArray();

    /// <summary>
    /// Material set index and play count, where -1 means the key was never stored.
    /// </summary>
    static (int, int) Counts() => (PlayerPrefs.GetInt(SceneMatrialSetting.Key_MaterialCount, -1), PlayerPrefs.GetInt(ConstantMgr.Key_PlayGameTimes, -1));

    /// <summary>
    /// Each round counts as one layer passed in the scoring assertions.
    /// </summary>
    static void Pass(World w, int times)
    {
        for (int i = 0; i < times; i++)
        {
            w.Land(-0.2f);
            w.Step(2);
        }
    }

    [Fact]
    public void FirstStartStoresDefaultsOnceAndTheFourObjectsGoOnAndOff()
    {
        Fresh.Reset();
        World w = HelixJumpScene.Build();
        GameObject[] four = { w.startObj, w.mainWindow, w.skyCamera, w.ball };
        w.Step(10);
        // From an empty store the first steps set FirstGame and the level to 1 and store zero
        // jewels, set index and plays.
        Assert.Equal((1, 1, 0, (0, 0)), (ConstantMgr.Instance.FirstGame, ConstantMgr.Instance.LevelCustoms, PlayerPrefs.GetInt("HelixJump_KeyJewel", -1), Counts()));
        Assert.All(four, o => Assert.True(o.activeSelf));
        w.start.SetActive(false);
        Assert.All(four, o => Assert.False(o.activeSelf));

        ConstantMgr.Instance.LevelCustoms = 5;
        JewelMgr.Instance.AddJewel(7);
        // Only the engine is reset, not PlayerPrefs or singletons, so the rebuilt game must keep
        // level 5 and the 7 jewels.
        EngineHost.Reset();
        w = Play();
        Assert.Equal((1, 5, 7), (ConstantMgr.Instance.FirstGame, ConstantMgr.Instance.LevelCustoms, JewelMgr.Instance.Jewel));
    }

    [Fact]
    public void PlayBuildsALayerPerRowInTheSetColours()
    {
        Fresh.Reset();
        World w = Play(3);
        Assert.Equal(6, w.tower.transform.childCount);
        // Layer 2 of level 3 sits at y = -8 with a yaw of 107, and its first four children are the
        // prefabs in row order.
        Assert.Equal((new Vector3(0, -8, 0), new Vector3(0, 107, 0)), (w.Layer(2).position, w.Layer(2).localEulerAngles));
        Assert.Equal(new[] { "chassis_1", "box", "box", "sector_2" }, Enumerable.Range(0, 4).Select(i => w.Layer(2).GetChild(i).name.Replace("(Clone)", "")));
        Transform swing = w.Layer(1).GetChild(1);
        Assert.True(swing.GetComponent<BarrierRotate>());
        SceneMaterialInfo sm = SceneMatrialSetting.Instance.sm[0];
        // Colour set 0 is applied by tag: chassis pieces get its chassis colour and the others its
        // barrier colour. Copying the material on read keeps the colour.
        Assert.All(Pieces(w, 1).Take(3), p => Assert.Equal(p.tag == "chassis" ? sm.chassisColor : sm.barrierColor, p.GetComponent<MeshRenderer>().material.color));
        Assert.Equal(w.Layer(5).position, w.pillar.transform.position);
    }

    [Fact]
    public void LevelsPastTwentyLoopThroughElevenToTwenty()
    {
        Fresh.Reset();
        World w = Play();
        // The pairs follow 11 + (custom - 11) % 10 past level 20, so 45 gives 11 + 4 = 15.
        foreach (var (custom, level) in new[] { (20, 20), (21, 11), (30, 20), (31, 11), (45, 15) })
        {
            ConstantMgr.Instance.LevelCustoms = custom;
            w.tower.Init();
            Assert.Equal(level, w.tower.currentLevel);
        }
    }

    [Fact]
    public void EveryThirdPlaySwitchesToTheNextColourSet()
    {
        Fresh.Reset();
        World w = Play();
        w.tower.Init();
        // After this Init the play count is 2. The next Init wraps it to 0 and moves the colour
        // set from 0 to 1.
        Assert.Equal((0, 2), Counts());
        w.tower.Init();
        Assert.Equal((1, 0), Counts());
        w.Step(1);
        Assert.Equal(SceneMatrialSetting.Instance.sm[1].chassisColor, w.Layer(0).GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material.color);
        PlayerPrefs.SetInt(SceneMatrialSetting.Key_MaterialCount, 2);
        // A stored set index of 2 wraps back to set 0.
        Assert.Equal(0, SceneMatrialSetting.Instance.SceneMaterialSet());
    }

    [Fact]
    public void DragTurnsTowerAndPillarOnlyWhileRotateIsOn()
    {
        Fresh.Reset();
        World w = Play();
        Host.Drag(100);
        Assert.Equal((Vector3.zero, Vector3.zero), (w.tower.transform.localEulerAngles, w.pillar.transform.localEulerAngles));
        w.tower.isRotate = false;
        Host.Drag(100);
        Assert.Equal(0f, w.tower.transform.localEulerAngles.y, 3);
    }

    [Fact]
    public void PassingScoresLevelPlusStreakAndSprintsFromTwo()
    {
        Fresh.Reset();
        World w = Play(3);
        Transform[] pieces = Pieces(w, 0);
        Pass(w, 1);
        Text text = w.mainWindow.GetComponentInChildren<Text>();
        Assert.Equal((3, "+ 3", Color.white, "Pass"), (ScoreMgr.Instance.Score, text.text, text.color, w.sound.clip.name));
        // The camera follows the ball as its child after a pass, and a landing undoes this.
        Assert.Same(w.ball.transform, w.camera.transform.parent);
        Assert.All(pieces, p => Assert.True(p.parent == null && p.GetComponent<Rigidbody>() && !p.GetComponent<MeshCollider>().enabled));
        Pass(w, 1);
        // Each pass adds the level plus the streak so far: 3 + 0, then 3 + 1 for 7, then 3 + 2 for
        // 12, when Sprint starts.
        Assert.Equal((7, "Pass_2", PlayerState.Run), (ScoreMgr.Instance.Score, w.sound.clip.name, w.player.state));
        Assert.Equal(Color.red, w.mainWindow.GetComponentsInChildren<Text>().Last().color);
        Pass(w, 1);
        Assert.Equal((12, PlayerState.Sprint, true), (ScoreMgr.Instance.Score, w.player.state, w.player.sprintParticle.activeSelf));
        // Sixty steps later the detached pieces are destroyed and compare as false.
        w.Step(60);
        Assert.All(pieces, p => Assert.False(p));
    }

    [Fact]
    public void LandingBouncesAndResetsTheStreakSmashingFromTwo()
    {
        Fresh.Reset();
        World w = Play();
        Pass(w, 1);
        Assert.True(w.Land());
        // A single pass is too short a streak to smash, so the landing bounces at 6, adds a
        // splash, plays Strike and resets extraAddScore to -1.
        Assert.Equal((6f, "splash(Clone)", "Strike", -1, PlayerState.Idle),
            (w.rig.velocity.y, w.Part<ChassisTrigger>(1).transform.GetChild(0).name, w.sound.clip.name, w.player.extraAddScore, w.player.state));
        Assert.NotSame(w.ball.transform, w.camera.transform.parent);
        Pass(w, 3);
        Transform[] pieces = Pieces(w, 4);
        // Three more passes give a streak of at least two, so this landing smashes layer 4 and its
        // pieces turn white.
        w.Land();
        Assert.Equal(-1, w.player.extraAddScore);
        Assert.All(pieces, p => Assert.True(p.parent == null && p.GetComponent<MeshRenderer>().material.color == Color.white));
        Assert.False(w.player.sprintParticle.activeSelf);
    }

    [Fact]
    public void ABarrierKillsBelowAStreakOfTwoAndIsSmashedFromTwo()
    {
        Fresh.Reset();
        World w = Play();
        EngineHost.Collide(w.Part<BarrierTrigger>(0).gameObject, w.ball);
        // With no streak the barrier kills: the ball stops, loses gravity and the tower stops
        // turning.
        Assert.Equal((Vector3.zero, false, false, "Die"), (w.rig.velocity, w.rig.useGravity, w.tower.isRotate, w.sound.clip.name));
        w.player.Revive();
        Pass(w, 3);
        Transform[] pieces = Pieces(w, 3);
        EngineHost.Collide(w.Part<BarrierTrigger>(3).gameObject, w.ball);
        // After three passes the same kind of hit bounces instead and knocks layer 3's pieces
        // loose.
        Assert.Equal((6f, -1, true), (w.rig.velocity.y, w.player.extraAddScore, w.tower.isRotate));
        Assert.All(pieces, p => Assert.Null(p.parent));
    }

    [Fact]
    public void AGemAddsAStoredJewelAndIsGone()
    {
        Fresh.Reset();
        World w = Play();
        JewelTrigger gem = w.Part<JewelTrigger>(1);
        EngineHost.TriggerEnter(gem.gameObject, w.ball);
        // One step lets queued work, such as a pending Destroy, finish before the jewel, sound,
        // tip and gem are checked.
        w.Step(1);
        Assert.Equal((1, 1, "EatJewel", "钻石+1"), (JewelMgr.Instance.Jewel, PlayerPrefs.GetInt("HelixJump_KeyJewel"), w.sound.clip.name, w.mainWindow.GetComponentInChildren<Text>().text));
        Assert.False(gem);
    }

    [Fact]
    public void TheEndShowsSuccessAndNextBuildsTheNextLevel()
    {
        Fresh.Reset();
        World w = Play();
        Pass(w, 5);
        TheEndTrigger end = w.Part<TheEndTrigger>(5);
        w.Land();
        Assert.True(end.transform.childCount == 1 && w.success.activeSelf && !w.player.sprintParticle.activeSelf);
        SkinSys.Instance.SetSkinMaterial(new SkinIndex(1, 2));
        w.Step(1);
        Assert.Equal(Color.red, end.GetComponent<MeshRenderer>().material.color);
        w.tower.NextLevel();
        // NextLevel moves the ball at once. The next step marks level 1 passed and builds level 2
        // with six layers.
        Assert.Equal(new Vector3(0, 2.25f, -1.5f), w.ball.transform.position);
        w.Step(1);
        Assert.True(w.tower.levelConfig.GetLevelInfo(1).isPass);
        Assert.Equal((2, 2, 6, 0), (ConstantMgr.Instance.LevelCustoms, w.tower.currentLevel, w.tower.transform.childCount, w.player.barrierNum));
    }

    [Fact]
    public void ReviveLaysAPlainChassisUnderTheBall()
    {
        Fresh.Reset();
        World w = Play();
        Host.Drag(100);
        Pass(w, 1);
        EngineHost.Collide(w.Part<BarrierTrigger>(1).gameObject, w.ball);
        w.player.Revive();
        w.Step(1);
        Transform layer = w.Layer(1);
        // The layer where the ball died is replaced by one plain chassis_1 at a world yaw of 10,
        // with gravity back on.
        Assert.Equal((1, "chassis_1(Clone)"), (layer.childCount, layer.GetChild(0).name));
        Assert.Equal(10f, layer.GetChild(0).eulerAngles.y, 3);
        Assert.True(w.rig.useGravity && w.player.isStartOrRevive);
    }

    [Fact]
    public void MovingPiecesSwingBobAndSpin()
    {
        Fresh.Reset();
        World w = Play(12);
        Transform swing = w.Part<BarrierRotate>(1).transform, spine = w.Part<ShortSpineShrinke>(1).transform, fan = w.Part<FanRotate>(3).transform;
        w.rig.useGravity = false;
        w.Step(20);
        // Swing yaw and spine height must stay within these bands over 20 and then 140 steps.
        Assert.InRange(swing.localEulerAngles.y, 230.5f, 260.5f);
        Assert.NotEqual(0f, spine.localPosition.y);
        Assert.NotEqual(Vector3.zero, fan.localEulerAngles);
        w.Step(120);
        Assert.InRange(swing.localEulerAngles.y, 199.5f, 260.5f);
        Assert.InRange(spine.localPosition.y, -0.06f, 0.26f);
    }

    [Fact]
    public void SkinsGroupByTypeAndTheOneInUseIsStoredAndWorn()
    {
        Fresh.Reset();
        World w = Play();
        HelixJump_StartGame game = HelixJump_StartGame.Instance;
        Assert.Equal((2, 2), (game._skinConfig.ReturnTypeNum(), game._skinConfig.GetDic()[2].Count));
        Assert.Equal(new[] { 1, 2 }, game._skinConfig.GetSkinGroupInfo(2).Select(s => s.index));
        Assert.Equal("ball_gold", game._skinConfig.GetSkinInfo(new SkinIndex(2, 1)).meterialName);
        Assert.Null(game._skinImageConfig.GetSkinIcon("none"));
        Assert.Null(game._skinMaterialListConfig.GetMaterial("none"));
        PlayerPrefs.SetInt("HelixJump_KeySkinType", 2);
        PlayerPrefs.SetInt("HelixJump_KeySkinIndex", 1);
        EngineHost.Reset();
        w = Play();
        SkinIndex cur = SkinMgr.Instance.CurSkinIndex;
        // No " (Instance)" suffix is expected, so the ball's renderer must already own this
        // material. Renderer.material copies and renames only a material it does not own yet.
        Assert.Equal((2, 1, "ball_gold"), (cur.type, cur.index, w.ball.GetComponent<MeshRenderer>().material.name));
    }

    [Fact]
    public void BuyPaysFromTheJewelsAndRefusesWhenTooFew()
    {
        Fresh.Reset();
        Play();
        bool paid = true;
        ExpendMgr.Instance.Buy(5, ok => paid = ok);
        // A price above the jewels held reports false and takes nothing, while 5 - 3 leaves 2,
        // which is also stored.
        Assert.Equal((false, 0), (paid, JewelMgr.Instance.Jewel));
        JewelMgr.Instance.AddJewel(5);
        ExpendMgr.Instance.Buy(3, ok => paid = ok);
        Assert.Equal((true, 2, 2), (paid, JewelMgr.Instance.Jewel, PlayerPrefs.GetInt("HelixJump_KeyJewel")));
    }

    [Fact]
    public void SignInComparesWithTheTimeStoredByTheLastCall()
    {
        Fresh.Reset();
        DateTimeMgr d = DateTimeMgr.Instance;
        // Assert walks Select in order, so each SignInJudge call compares with the time stored by
        // the call before. The first call has none and gives None.
        Assert.Equal(new[] { TimeState.None, TimeState.TheSameDay, TimeState.None, TimeState.TheSameMonth },
            new[] { new DateTime(2018, 8, 5, 20, 0, 0), new DateTime(2018, 8, 20), new DateTime(2018, 8, 20, 9, 0, 0), new DateTime(2019, 8, 20) }.Select(d.SignInJudge));
    }

    [Fact]
    public void MissionsAreFoundByIndex()
    {
        Fresh.Reset();
        World w = Play();
        Assert.Equal(3, w.missions.GetMissionInfo(3).index);
        Assert.Null(w.missions.GetMissionInfo(9));
    }

    [Fact]
    public void PillarPartsTakeTheTexture()
    {
        Fresh.Reset();
        World w = Play();
        Texture2D t = new Texture2D();
        w.tower.PillarSpriteSet(t);
        // Every pillar renderer, not just one, gets the texture.
        Assert.All(w.pillar.GetComponentsInChildren<MeshRenderer>(), r => Assert.Same(t, r.material.mainTexture));
    }

    [Fact]
    public void EndlessTowerHasGappedRingsAndRebuildsLower()
    {
        Fresh.Reset();
        World w = HelixJumpScene.BuildEndless();
        Transform t = w.endless.transform;
        // Child 9 is the start ground, and children 0 to 8 are rings with at least one hidden
        // sector each.
        Assert.Equal("groundStart(Clone)", t.GetChild(9).name);
        for (int i = 0; i < 9; i++) Assert.Contains(Enumerable.Range(0, 8).Select(t.GetChild(i).GetChild), s => !s.gameObject.activeSelf);
        Host.Drag(50);
        // A drag of 50 turns the tower by -5 degrees, read back as 355.
        Assert.Equal(355f, t.localEulerAngles.y, 3);
        EngineHost.RunFor(5);
        // After RunFor(5) the tower sits at y = -200 with ten fresh rings, none of whose triggers
        // has been entered.
        Assert.Equal((-200f, 10), (t.position.y, t.childCount));
        Assert.All(Enumerable.Range(0, 10).Select(t.GetChild), r => Assert.True(r.GetComponent<GroundCreateSector>() && !r.GetComponent<GroundTrigger>().isEnter));
    }
}
