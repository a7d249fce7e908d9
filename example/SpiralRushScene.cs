/*
 * Builds SpiralRush. The prefabs are a ring that generates sectors and a start ring whose platform
 * has a shrinking spine. The scene adds managers, a skin config borrowed from SpinAround's types,
 * and a ball held at y 90.5 with gravity off. Run takes one frame, prints the level and rings,
 * then reads commands. No physics runs, so the ball moves down only when fall shifts it, after
 * which two frames let the rings and the game respond. Commands that don't print their own result
 * end with one status line covering score, ball, tower, camera, sound and spine.
 */
using System;
using System.Linq;
using UnityEngine;
using SpiralRush;

/// <summary>SpiralRush built in code. The ball drops only on `fall`: no physics engine reports where it lands.</summary>
public static class SpiralRushScene
{
    public class World { public PillarControl pillar; public PlayerControl ball; public Camera camera; }

    public static World Build()
    {
        Transform prefabs = Host.Root("Prefabs").transform;
        // All three ring prefabs live under the inactive Prefabs root, so they never run there.
        GameObject sector = Host.Make("Sector", prefabs), empty = Host.Make("GroundEmpty", prefabs), start = Host.Make("GroundStart", prefabs);
        Piece(sector.transform);
        empty.AddComponent<GroundCreateSector>().sectorPrefabs = sector;
        empty.AddComponent<GroundTrigger>();
        start.AddComponent<GroundTrigger>();
        Transform top = Host.Make("Platform", start.transform).transform;
        Piece(top);
        // The spine stands on the start platform and shrinks at speed 0.5.
        Host.Add<MeshCollider>("Spine", top).gameObject.AddComponent<ShortSpineShrinke>().speed = 0.5f;

        World w = new World();
        Transform root = Host.Root("SpiralRush").transform;
        w.camera = Host.Add<CameraControl>("Main Camera", root).gameObject.AddComponent<Camera>();
        w.camera.tag = "MainCamera";
        w.camera.transform.position = new Vector3(0, 95, -10);
        // ScoreMgr and SoundManager share the Managers object, which has one clip per SoundType
        // name.
        SoundManager sound = Host.Add<ScoreMgr>("Managers", root).gameObject.AddComponent<SoundManager>();
        sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.clips = Enum.GetNames(typeof(SoundType)).Select(n => new AudioClip { name = n }).ToList();

        var skins = Host.Table("SpiralRush", "SkinConfig.tsv");
        StartGame game = Host.Add<StartGame>("StartGame", root);
        // SpiralRush's StartGame takes SpinAround's skin config classes; column 5 of each row
        // names the skin material.
        game._skinConfig = ScriptableObject.CreateInstance<SpinAround.SkinConfig>();
        game._skinConfig.reset(skins);
        game._skinMaterialListConfig = ScriptableObject.CreateInstance<SpinAround.SkinMaterialListConfig>();
        game._skinMaterialListConfig.listSkinMaterial = skins.Select(row => Host.Mat(row[5])).ToList();

        w.ball = Host.Add<PlayerControl>("Ball", root);
        w.ball.transform.position = Vector3.up * 90.5f;
        w.ball.gameObject.AddComponent<Rigidbody>().useGravity = false;
        w.ball.gameObject.AddComponent<SkinSys>().playerBody = Host.Add<MeshRenderer>("Body", w.ball.transform);
        (w.ball.sprintParticle = Host.Make("SprintParticle", w.ball.transform)).SetActive(false);
        w.pillar = Host.Add<PillarControl>("Pillar", root);
        w.pillar.groundEmpty = empty;
        w.pillar.groundStart = start;
        (game.qiuObj = w.ball.gameObject).SetActive(false);
        (game.pillarObj = w.pillar.gameObject).SetActive(false);
        root.gameObject.SetActive(true);
        return w;
    }

    static void Piece(Transform parent)
    {
        Host.Add<MeshCollider>("Piece", parent).gameObject.AddComponent<MeshRenderer>().sharedMaterial = Host.Mat("Sector");
    }

    public static int Run(string[] args)
    {
        World w = Build();
        EngineHost.Frame();
        Console.WriteLine("SpiralRush: level " + ConstantMgr.Instance.LevelCustoms);
        Command(w, new[] { "rings" });
        return Host.Loop(c => Command(w, c));
    }

    /// <summary>
    /// Throws when the word is missing or isn't an integer.
    /// </summary>
    static int Num(string[] c, int i) => int.Parse(c[i]);

    /// <summary>A sector is B (black chassis), R (red barrier), . (a gap) or - (its piece broke away).</summary>
    static string Look(Transform ring) => (ring.GetComponent<GroundCreateSector>() ? string.Concat(Enumerable.Range(0, 8).Select(ring.GetChild)
        .Select(s => !s.gameObject.activeSelf ? "." : s.childCount == 0 ? "-" : s.GetChild(0).tag == "chassis" ? "B" : "R")) : "start platform")
        + (ring.GetComponent<GroundTrigger>().isEnter ? " passed" : "");

    static bool Command(World w, string[] c)
    {
        Transform t = w.pillar.transform;
        switch (c[0])
        {
            case "fall":
                // Moves the ball down by whole units, for example fall 3 takes y 90.5 to 87.5.
                w.ball.transform.position += Vector3.down * Num(c, 1);
                EngineHost.Frames(2);
                break;
            case "camera":
                Vector3 p = w.camera.transform.position;
                w.camera.transform.position = new Vector3(p.x, Num(c, 1), p.z);
                EngineHost.Frame();
                // After the camera moves, the rings are listed and then the status line is
                // printed.
                goto case "rings";
            case "rings":
                // Lists the pillar's children from the last to the first.
                for (int i = t.childCount - 1; i >= 0; i--)
                    Console.WriteLine($"  ring y {t.GetChild(i).position.y}: {Look(t.GetChild(i))}");
                break;
            case "state": break;
            case "drag": Host.Drag(Num(c, 1)); break;
            case "skin":
                SkinSys.Instance.SetSkinMaterial(new SkinIndex(Num(c, 1), Num(c, 2)));
                Console.WriteLine("skin " + SkinSys.Instance.playerBody.material.name);
                return true;
            // The changed jewel count is printed through the jewels case.
            case "addjewel": JewelMgr.Instance.Jewel += Num(c, 1); goto case "jewels";
            // The callback writes with no newline, so if Buy answers at once, its result and the
            // jewel count share one line.
            case "buy": ExpendMgr.Instance.Buy(Num(c, 1), ok => Console.Write($"bought: {ok}, ")); goto case "jewels";
            case "jewels": Console.WriteLine("jewels " + JewelMgr.Instance.Jewel); return true;
            case "signin":
                Console.WriteLine("sign-in: " + DateTimeMgr.Instance.SignInJudge(DateTime.ParseExact(c[1], "yyyy-MM-dd", null)));
                return true;
            default: return false;
        }
        PlayerControl b = w.ball;
        // The spine's y prints as NaN when no shrinking spine is on the pillar.
        ShortSpineShrinke spine = t.GetComponentInChildren<ShortSpineShrinke>();
        Console.WriteLine($"score {ScoreMgr.Instance.score} streak {b.extraAddScore} passed {b.barrierNum} {b.state} particle {b.sprintParticle.activeSelf}"
            + $" | ball y {b.transform.position.y} | tower y {t.position.y} angle {t.eulerAngles.y:0.#} rings {t.childCount}"
            + $" | camera y {w.camera.transform.position.y} on ball {w.camera.transform.parent == b.transform}"
            + $" | sound {SoundManager.Instance.audioSource.clip?.name} | spine y {(spine ? spine.transform.localPosition.y : float.NaN):0.###}");
        return true;
    }
}
