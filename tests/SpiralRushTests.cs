/*
 * Builds the SpiralRush scene through EngineHost and checks the falling-ball tower: first-launch
 * defaults, the ring tower and its random sectors, rebuilding the tower further down, scoring ring
 * passes with a growing streak and a sprint, the bobbing spine, ball skins, jewel spending and
 * sign-in checks. Each test calls Fresh.Reset before building. Fall moves the ball and then runs
 * frames so the rings react.
 */
using System;
using System.Linq;
using UnityEngine;
using SpiralRush;
using Xunit;

public class SpiralRushTests
{
    /// <summary>
    /// Moves the ball straight down by dy and lets two frames run, so triggers, scoring and sounds
    /// react to the pass.
    /// </summary>
    static void Fall(SpiralRushScene.World w, float dy)
    {
        w.ball.transform.position += Vector3.down * dy;
        EngineHost.Frames(2);
    }

    [Fact]
    public void StartSetsFirstLaunchDefaultsThenSwitchesBallAndTowerOn()
    {
        Fresh.Reset();
        SpiralRushScene.World w = SpiralRushScene.Build();
        Assert.Equal(1, ConstantMgr.Instance.FirstGame);
        Assert.Equal(1, ConstantMgr.Instance.LevelCustoms);
        Assert.True(w.ball.gameObject.activeInHierarchy && w.pillar.gameObject.activeInHierarchy);
        Assert.Same(w.ball, PlayerControl.Instance);
    }

    [Fact]
    public void TowerStacksSectorRingsUnderTheStartPlatformAndTurnsOnDrag()
    {
        Fresh.Reset();
        SpiralRushScene.World w = SpiralRushScene.Build();
        Transform t = w.pillar.transform;
        // There are ten children: nine sector rings and, last, a start platform at y 90 that has
        // no sector generator.
        Assert.Equal(10, t.childCount);
        Assert.Null(t.GetChild(9).GetComponent<GroundCreateSector>());
        Assert.Equal(90f, t.GetChild(9).position.y);
        for (int i = 0; i < 9; i++)
        {
            Transform ring = t.GetChild(i);
            // Each ring has eight sectors. A visible piece is black when it is tagged chassis and
            // red otherwise.
            Assert.Equal(8, ring.childCount);
            foreach (Transform s in Enumerable.Range(0, 8).Select(ring.GetChild).Where(s => s.gameObject.activeSelf))
            {
                Transform piece = s.GetChild(0);
                Assert.Equal(piece.tag == "chassis" ? Color.black : Color.red, piece.GetComponent<MeshRenderer>().material.color);
            }
        }
        Host.Drag(50);
        // A drag of 50 turns the tower about y to 355 degrees.
        Assert.Equal(355f, t.eulerAngles.y, 3);
    }

    [Fact]
    public void EveryRingHasAGapAndSectorsFollowTheirOdds()
    {
        Fresh.Reset();
        SpiralRushScene.World w = SpiralRushScene.Build();
        int shown = 0, black = 0;
        // 2000 fresh rings of 8 sectors give 16000 sectors, and the ranges leave room for
        // randomness.
        for (int n = 0; n < 2000; n++)
        {
            Transform[] sectors = Enumerable.Range(0, 8).Select(UnityEngine.Object.Instantiate(w.pillar.groundEmpty).transform.GetChild).ToArray();
            Transform[] active = sectors.Where(s => s.gameObject.activeSelf).ToArray();
            // No ring has all eight sectors shown.
            Assert.True(active.Length < 8);
            shown += active.Length;
            black += active.Count(s => s.GetChild(0).tag == "chassis");
        }
        // About half of the sectors are shown, and roughly four in five of those are chassis.
        Assert.InRange(shown / 16000f, 0.45f, 0.52f);
        Assert.InRange(black / (float)shown, 0.76f, 0.85f);
    }

    [Fact]
    public void CameraBelowTheTowerRebuildsItTwoHundredLowerWithFreshTriggers()
    {
        Fresh.Reset();
        SpiralRushScene.World w = SpiralRushScene.Build();
        // Falling one unit passes the top of the tower before the camera is moved below it.
        Fall(w, 1);
        w.camera.transform.position = Vector3.down;
        EngineHost.Frame();
        Transform t = w.pillar.transform;
        // The tower moves to y -200. All ten children, the top included, now have sector
        // generators and triggers that are not entered.
        Assert.Equal(-200f, t.position.y);
        Assert.Equal(10, t.childCount);
        for (int i = 0; i < 10; i++)
        {
            Assert.False(t.GetChild(i).GetComponent<GroundTrigger>().isEnter);
            Assert.NotNull(t.GetChild(i).GetComponent<GroundCreateSector>());
        }
    }

    [Fact]
    public void PassingARingScoresOnceBreaksItAndTheCameraFollows()
    {
        Fresh.Reset();
        SpiralRushScene.World w = SpiralRushScene.Build();
        Transform top = w.pillar.transform.GetChild(9);
        Fall(w, 1);
        // The first pass scores 2, plays Pass_2 and reparents the camera to the ball so it
        // follows.
        Assert.Equal(2, ScoreMgr.Instance.score);
        Assert.Equal("Pass_2", SoundManager.Instance.audioSource.clip.name);
        Assert.Same(w.ball.transform, w.camera.transform.parent);
        // The passed platform's first child is left empty.
        Assert.Equal(0, top.GetChild(0).childCount);
        Assert.Equal(PlayerState.Run, w.ball.state);
        // Five more frames without falling add nothing, so a ring scores only once.
        EngineHost.Frames(5);
        Assert.Equal(2, ScoreMgr.Instance.score);
    }

    [Fact]
    public void StreakAddsToEachPassAndItsSoundThenStartsTheSprint()
    {
        Fresh.Reset();
        SpiralRushScene.World w = SpiralRushScene.Build();
        // Each pass adds one more point than the last, giving 2, then +3, +4 and +5. The sound
        // stops changing at Pass_4.
        int[] scores = { 2, 5, 9, 14 };
        string[] sounds = { "Pass_2", "Pass_3", "Pass_4", "Pass_4" };
        for (int i = 0; i < 4; i++)
        {
            // Clearing the clip makes each check see the sound of this pass only.
            SoundManager.Instance.audioSource.clip = null;
            Fall(w, i == 0 ? 1 : 10);
            Assert.Equal(scores[i], ScoreMgr.Instance.score);
            Assert.Equal(sounds[i], SoundManager.Instance.audioSource.clip.name);
            // From the second pass on, the ball sprints with its particle shown.
            Assert.Equal(i >= 1 ? PlayerState.Sprint : PlayerState.Run, w.ball.state);
            Assert.Equal(i >= 1, w.ball.sprintParticle.activeSelf);
        }
    }

    [Fact]
    public void SpineBobsWithinItsBand()
    {
        Fresh.Reset();
        SpiralRushScene.World w = SpiralRushScene.Build();
        Transform spine = w.pillar.GetComponentInChildren<ShortSpineShrinke>().transform;
        float low = 0, high = 0;
        for (int f = 0; f < 180; f++)
        {
            EngineHost.Frame();
            low = Mathf.Min(low, spine.localPosition.y);
            high = Mathf.Max(high, spine.localPosition.y);
        }
        // Over 180 frames the spine's local y reaches both bounds, at about -0.05 and 0.2.
        Assert.InRange(low, -0.06f, -0.05f);
        Assert.InRange(high, 0.2f, 0.21f);
    }

    [Fact]
    public void SkinPutsItsMaterialOnTheBall()
    {
        Fresh.Reset();
        SpiralRushScene.Build();
        SkinSys.Instance.SetSkinMaterial(new SkinIndex(1, 2));
        // Skin (1, 2) gives a Ball_Red material. Reading Renderer.material makes an instance whose
        // name has a suffix, hence StartsWith.
        Assert.StartsWith("Ball_Red", SkinSys.Instance.playerBody.material.name);
    }

    [Fact]
    public void BuyPaysOnlyWhenTheJewelsAreEnough()
    {
        Fresh.Reset();
        SpiralRushScene.Build();
        JewelMgr.Instance.Jewel = 100;
        bool paid = true;
        // A refused purchase reports false and leaves the jewels at 100. A purchase the player can
        // afford pays and reports true.
        ExpendMgr.Instance.Buy(150, ok => paid = ok);
        Assert.False(paid);
        Assert.Equal(100, JewelMgr.Instance.Jewel);
        ExpendMgr.Instance.Buy(60, ok => paid = ok);
        Assert.True(paid);
        Assert.Equal(40, JewelMgr.Instance.Jewel);
    }

    [Fact]
    public void SignInComparesWithTheTimeOfTheLastCall()
    {
        Fresh.Reset();
        SpiralRushScene.Build();
        DateTimeMgr d = DateTimeMgr.Instance;
        // Each call is compared with the time of the previous call. The first reports
        // TheSameMonth, a later hour of the same day reports None, the next day reports
        // TheSameDay, and a month later reports TheSameMonth.
        Assert.Equal(TimeState.TheSameMonth, d.SignInJudge(new DateTime(2024, 3, 10)));
        Assert.Equal(TimeState.None, d.SignInJudge(new DateTime(2024, 3, 10, 20, 0, 0)));
        Assert.Equal(TimeState.TheSameDay, d.SignInJudge(new DateTime(2024, 3, 11)));
        Assert.Equal(TimeState.TheSameMonth, d.SignInJudge(new DateTime(2024, 4, 11)));
    }
}
