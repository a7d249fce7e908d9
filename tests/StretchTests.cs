/*
 * Drives the Stretch scene through EngineHost. Holding the mouse grows a bridge from the car's
 * node toward the next one, and releasing ends the stretch. Hold and Release press and let go of
 * the mouse across simulated time, Enter reports the bridge end reaching an area, and Playing
 * reads the car body's animation. The tests cover road and coin layout, stretching and its limit,
 * landing or missing a turn, perfect and combo effects, coins, camera moves and shake, car
 * movement, death and revival, and the growing cube.
 */
using System.Linq;
using Stretch;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StretchTests
{
    static void Hold(float seconds)
    {
        Input.SetMouseButton(0, true);
        EngineHost.RunFor(seconds);
    }

    static void Release()
    {
        Input.SetMouseButton(0, false);
        EngineHost.Frame();
    }

    /// <summary>
    /// Makes the bridge's end object enter a node's area or a coin.
    /// </summary>
    static void Enter(Component area, StretchScene.World w) => EngineHost.TriggerEnter(area.gameObject, w.Bridge.endGo);

    /// <summary>
    /// Returns the name of the animation playing on the car body, used to check turn, idle and
    /// death states.
    /// </summary>
    static string Playing(StretchScene.World w) => w.car.CarBody.GetComponent<Animation>().playing;

    [Fact]
    public void StartBuildsTheRoadTurnsPlayOnAndPutsTheSkinOnTheCar()
    {
        Fresh.Reset();
        // Skin 1 is chosen before building, so the first car model is CarSkin1. Switching to 0 and
        // restarting swaps the model on the next frame and leaves a single model.
        SkinMgr.Instance.CurSkinIndex = 1;
        var w = StretchScene.Build();
        Assert.True(SceneControl.Instance.isPlaying);
        Assert.Equal(6, w.road.roadItems.Count);
        Assert.True(w.Bridge.isStretch);
        Assert.Equal("CarSkin1(Clone)", Assert.Single(w.car.GetComponentsInChildren<CarMode>(true)).name);
        SkinMgr.Instance.CurSkinIndex = 0;
        SceneControl.Instance.StartPlayerGame();
        EngineHost.Frame();
        Assert.Equal("CarSkin0(Clone)", Assert.Single(w.car.GetComponentsInChildren<CarMode>(true)).name);
        w.car.TurnLeft();
        Assert.Equal("TurnLeft", Playing(w));
    }

    [Fact]
    public void TheRoadPlacesNodesCoinSpawnersAndOneCoinFromTheTables()
    {
        Fresh.Reset();
        var w = StretchScene.Build();
        // Node z steps by 12, 0, 0, 14 and 12, while x shifts by -15 at the left turn and by -10
        // at the next node.
        Assert.Equal(new[] { 0f, 12, 12, 12, 26, 38 }, w.road.roadItems.Select(n => n.transform.position.z));
        Assert.Equal(new[] { 0f, 0, -15, -25, -25, -25 }, w.road.roadItems.Select(n => n.transform.position.x));
        RoadItem n2 = w.road.roadItems[2];
        Assert.Equal(("NodeSmall(Clone)", 2, Direction.Left, 15f, MoveAxis.DirX, "NodeAxosXmove"), (n2.name, n2.index, n2.dir, n2.spacing, n2.axis, n2.nodeAnimator.state));
        // Node 2's perfect and safe areas carry the node's own index.
        Assert.Equal((2, 2), (n2.perfectTrigger.index, n2.safetrigger.index));
        Spawner[] spawners = w.road.roadClip.CoinGround.GetComponentsInChildren<Spawner>();
        Assert.Equal(new Vector3(-7.5f, 43, 12), spawners[2].transform.position);
        // Only one spawner holds a coin, and that spawner sits where w.Coin is.
        Assert.Equal(w.Coin.transform.position, Assert.Single(spawners, s => s.transform.childCount > 0).transform.position);
        Assert.Equal(0, spawners[0].transform.childCount);
        // Generating the clip again adds a node group whose last node continues the numbering at
        // index 11, at x -50 and z 76.
        w.road.roadClip.GenerateRoadClip(w.road.nodeInfos, w.road.nodeTypeConfig, w.road.nodeListConfig);
        RoadItem last = w.road.roadClip.NodeGround.GetComponents<NodeGroup>().Last().ReturnRoadItems().Last();
        Assert.Equal((11, 11, -50f, 76f), (last.index, last.perfectTrigger.index, last.transform.position.x, last.transform.position.z));
    }

    [Fact]
    public void HoldingGrowsTheBridgeAndReleasingEndsTheStretchOnce()
    {
        Fresh.Reset();
        var w = StretchScene.Build();
        Bridge b = w.Bridge;
        SoundSys sound = SoundSys.Instance;
        // isFreeRuler is set by hand before holding, and the first release clears it. It is
        // cleared again at the end because it lives on the type, not on the scene.
        Communal.isFreeRuler = true;
        Hold(1f);
        float length = b.endGo.transform.localPosition.z;
        // One second of holding grows the bridge end to between 10 and 11 units. The model, the
        // tape and the texture scale all match that length.
        Assert.InRange(length, 10f, 11f);
        Assert.Equal(length, b.bridgeMode.transform.localScale.x, 4);
        Assert.Equal(length, b.tapeTool.transform.localScale.x, 4);
        Assert.Equal(length, b.bridgeMesh.material.GetTextureScale("_MainTex").x, 4);
        Assert.True(sound.stretchSource.isPlaying);
        Assert.Equal("stretch", sound.stretchSource.clip.name);
        // The road only counts as stretched after the release.
        Assert.False(w.road.isStretched);
        Release();
        Assert.False(Communal.isFreeRuler);
        Assert.False(sound.stretchSource.isPlaying);
        Assert.True(w.road.isStretched);
        Communal.isFreeRuler = true;
        // Holding and releasing again after the stretch has ended changes nothing: the length
        // stays and isFreeRuler is not cleared.
        Hold(0.5f);
        Release();
        Assert.True(Communal.isFreeRuler);
        Assert.Equal(length, b.endGo.transform.localPosition.z);
        Communal.isFreeRuler = false;
    }

    [Fact]
    public void GrowthStopsShowingAt37UnitsAndTheReleaseIsStillSeen()
    {
        Fresh.Reset();
        var w = StretchScene.Build();
        // Two seconds of holding reach 36 to 37 units. A further second shows no more growth, yet
        // the release still ends the stretch.
        Hold(2f);
        float shown = w.Bridge.endGo.transform.localPosition.z;
        Hold(1f);
        Assert.InRange(shown, 36f, 37f);
        Assert.Equal(shown, w.Bridge.endGo.transform.localPosition.z);
        Release();
        Assert.False(w.Bridge.isStretch);
    }

    [Fact]
    public void ALandedTurnDrivesTheCarToTheNodeAndStartsTheNextBridge()
    {
        Fresh.Reset();
        var w = StretchScene.Build();
        Bridge first = w.Bridge;
        Hold(1f);
        Release();
        // The end landing in the next node's perfect area makes the turn succeed.
        Enter(w.Next.perfectTrigger, w);
        // By 0.6 s the bridge lies level and the index is 1. By 1.4 s the car turns left. By 1.9 s
        // the car is at node 1, the camera is at y 66 and a new left bridge under that node's Left
        // anchor is stretching.
        EngineHost.RunFor(0.6f);
        Assert.Equal(0, first.bridge.transform.localEulerAngles.x, 3);
        Assert.Equal(1, w.road.curIndex);
        EngineHost.RunFor(0.8f);
        Assert.Equal("TurnLeft", Playing(w));
        EngineHost.RunFor(0.5f);
        Assert.Equal(new Vector3(0, 40, 12), w.car.transform.position);
        Assert.Equal(66, w.cam.transform.position.y, 3);
        Assert.NotSame(first, w.Bridge);
        Assert.Equal(BridgeType.Left, w.Bridge.bridgeType);
        Assert.Same(w.road.roadItems[1].Left, w.Bridge.transform.parent);
        Assert.True(w.Bridge.isStretch);
        Assert.True(SceneControl.Instance.isPlaying);
    }

    [Fact]
    public void AMissedTurnDropsTheBridgeKillsTheCarShakesTheCameraAndStopsPlay()
    {
        Fresh.Reset();
        var w = StretchScene.Build();
        Hold(1f);
        Release();
        // No node is reached. 0.7 s after the release the bridge hangs at 90 degrees, the car
        // plays Die, its shadow is hidden and the camera rect is shaken.
        EngineHost.RunFor(0.7f);
        Assert.Equal(90, w.Bridge.bridge.transform.localEulerAngles.x, 3);
        Assert.Equal("Die", Playing(w));
        Assert.False(w.car.CarBody.GetComponent<CarMode>().shadow.activeSelf);
        Assert.NotEqual(0, w.cam.camera.rect.x);
        Assert.True(SceneControl.Instance.isPlaying);
        // Play stops only after another 0.8 s, and the index stays 0.
        EngineHost.RunFor(0.8f);
        Assert.False(SceneControl.Instance.isPlaying);
        Assert.Equal(0, w.road.curIndex);
    }

    [Fact]
    public void AReportWhileTheBridgeIsStillStretchingDoesNotCount()
    {
        Fresh.Reset();
        var w = StretchScene.Build();
        Hold(1f);
        // This report comes before the release, while the bridge is still stretching, so the later
        // outcome is the same as a miss.
        Enter(w.Next.perfectTrigger, w);
        Release();
        EngineHost.RunFor(0.7f);
        Assert.Equal(0, w.road.curIndex);
        Assert.Equal("Die", Playing(w));
    }

    /// <summary>
    /// In the perfect case the end stays in the perfect area, in the leave case it enters and then
    /// exits, and in the safe case it touches only the safe area. All three land, but only the
    /// first shows the perfect effect and material.
    /// </summary>
    [Theory]
    [InlineData("perfect", true)]
    [InlineData("leave", false)]
    [InlineData("safe", false)]
    public void TheNodeShowsPerfectOnlyWhileTheEndStaysInItsPerfectArea(string contact, bool perfect)
    {
        Fresh.Reset();
        var w = StretchScene.Build();
        RoadItem node = w.Next;
        Hold(1f);
        Release();
        Enter(contact == "safe" ? node.safetrigger : node.perfectTrigger, w);
        if (contact == "leave") EngineHost.TriggerExit(node.perfectTrigger.gameObject, w.Bridge.endGo);
        EngineHost.RunFor(0.6f);
        Assert.Equal(1, w.road.curIndex);
        Assert.True(node.safeEffect.activeSelf);
        Assert.Equal(perfect, node.pefectEffect.activeSelf);
        Assert.Equal(perfect ? "PerfectTop" : "NodeTop", node.nodeModeTop.sharedMaterial.name);
        Assert.False(node.comboPefectEffect.activeSelf);
    }

    [Fact]
    public void APerfectAfterAPerfectIsACombo()
    {
        Fresh.Reset();
        var w = StretchScene.Build();
        // Two perfect landings come in a row. The combo effect shows only on the second node.
        for (int i = 0; i < 2; i++)
        {
            Hold(1f);
            Release();
            Enter(w.Next.perfectTrigger, w);
            // Two seconds covers the landing, the turn and the move, which took about 1.9 s in the
            // earlier test.
            EngineHost.RunFor(2f);
        }
        Assert.Equal(2, w.road.curIndex);
        Assert.True(w.road.roadItems[2].comboPefectEffect.activeSelf);
        Assert.False(w.road.roadItems[1].comboPefectEffect.activeSelf);
    }

    [Fact]
    public void TheCarMeetingACoinCountsItOnce()
    {
        Fresh.Reset();
        var w = StretchScene.Build();
        CoinTrigger coin = w.Coin;
        Text text = ShowCombosMgr.Instance.coinText;
        // The bridge end touching the coin leaves it shown. Only the car collects it, and a second
        // touch by the car adds nothing.
        EngineHost.TriggerEnter(coin.gameObject, w.Bridge.endGo);
        Assert.True(coin.mode.activeSelf);
        EngineHost.TriggerEnter(coin.gameObject, w.car.gameObject);
        EngineHost.TriggerEnter(coin.gameObject, w.car.gameObject);
        Assert.Equal((1, 1), (GoldMgr.Instance.Gold, SceneControl.Instance.PlayCoin));
        Assert.Equal("eatCoin", SoundSys.Instance.soundSource.clip.name);
        Assert.False(coin.mode.activeSelf);
        Assert.True(text.gameObject.activeSelf);
        Assert.Equal("+1", text.text);
        // The +1 text is placed at the coin's screen position.
        Assert.Equal(Camera.main.WorldToScreenPoint(coin.transform.position), text.transform.position);
    }

    [Fact]
    public void TheCameraRisesShakesOnKAndReturnsToItsStart()
    {
        Fresh.Reset();
        var w = StretchScene.Build();
        // moveCameraAnimation(10) brings the camera to y 65 within one second.
        w.cam.StartCoroutine(w.cam.moveCameraAnimation(10));
        EngineHost.RunFor(1f);
        Assert.Equal(65, w.cam.transform.position.y, 3);
        bool called = false;
        // K shakes the camera by moving its viewport rect.
        Input.PressKey(KeyCode.K);
        EngineHost.Frame();
        Assert.NotEqual(0, w.cam.camera.rect.x);
        // This shake restores the full rect by 0.7 s. Its callback fires later, between 0.7 and
        // 0.85 s.
        w.cam.VibrateCamera(1, 0.1f, () => called = true);
        EngineHost.RunFor(0.7f);
        Assert.Equal(new Rect(0, 0, 1, 1), w.cam.camera.rect);
        Assert.False(called);
        EngineHost.RunFor(0.15f);
        Assert.True(called);
        w.cam.ReSetPlayerPos();
        // ReSetPlayerPos puts the camera at (20, 60, -20).
        Assert.Equal(new Vector3(20, 60, -20), w.cam.transform.position);
    }

    [Fact]
    public void TheCarMovesAlongItsCurveAndTurnsOnceNearTheEnd()
    {
        Fresh.Reset();
        var w = StretchScene.Build();
        int turns = 0;
        // Moving to z 24, the car is at z 16 to 17 after 1.4 s without having turned. By 2.1 s the
        // turn callback has fired once and the car sits at the target.
        w.car.StartCoroutine(w.car.moveCarAnimation(new Vector3(0, 40, 24), () => turns++));
        EngineHost.RunFor(1.4f);
        Assert.Equal(0, turns);
        Assert.InRange(w.car.transform.position.z, 16f, 17f);
        EngineHost.RunFor(0.7f);
        Assert.Equal(1, turns);
        Assert.Equal(new Vector3(0, 40, 24), w.car.transform.position);
        w.car.TurnRight();
        Assert.Equal("TurnRight", Playing(w));
        // The right-turn animation gives way to RightIdle within 0.55 s.
        EngineHost.RunFor(0.55f);
        Assert.Equal("RightIdle", Playing(w));
    }

    [Fact]
    public void TheCarDiesRevivesAndPlayResumesAfterAPause()
    {
        Fresh.Reset();
        var w = StretchScene.Build();
        Rigidbody body = w.car.GetComponent<Rigidbody>();
        // The car gets gravity and a downward velocity so that Revive has both to clear.
        body.useGravity = true;
        body.velocity = Vector3.down;
        w.car.Die();
        Assert.Equal("Die", Playing(w));
        w.car.Revive(new Vector3(1, 40, 2));
        Assert.Equal(("Idle", Vector3.zero, false, new Vector3(1, 40, 2)), (Playing(w), body.velocity, body.useGravity, w.car.transform.position));
        Assert.True(w.car.CarBody.GetComponent<CarMode>().shadow.activeSelf);
        w.car.Pause();
        Assert.False(SceneControl.Instance.isPlaying);
        // After Pause, ReturnStart turns play back on only after a delay between 0.05 and 0.12 s.
        w.car.ReturnStart();
        EngineHost.RunFor(0.05f);
        Assert.False(SceneControl.Instance.isPlaying);
        EngineHost.RunFor(0.07f);
        Assert.True(SceneControl.Instance.isPlaying);
    }

    [Fact]
    public void TheCubeGrowsWhileTheMouseIsHeldAfterThePressFrame()
    {
        Fresh.Reset();
        var w = StretchScene.Build();
        // A single 1/60 s hold is only the press frame and leaves the x scale at 1.
        Hold(1f / 60);
        Assert.Equal(1, w.cube.transform.localScale.x);
        Hold(1f);
        float grown = w.cube.transform.localScale.x;
        // After a further second of holding, the x scale reads between 0.9 and 1.1.
        Assert.InRange(grown, 0.9f, 1.1f);
        Release();
        // After the release, the scale stays where it was.
        EngineHost.Frame();
        Assert.Equal(grown, w.cube.transform.localScale.x);
    }
}
