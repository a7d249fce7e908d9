/*
 * Builds and drives the tower for the current level. Init picks the scene colour set and maps the
 * level number into the configured range. It clears the old layers and adds one layer per
 * level-config row, each below the previous. ParseLevelAsset fills each layer with chassis,
 * barriers and jewels from text fields, and the visible pillar moves to the last layer. Dragging
 * the mouse turns the tower and pillar together. Shared state includes the static Instance,
 * barrierRotate (which BarrierRotate reads as each sector is created) and materialCount (which
 * selects the colours of every created piece).
 */
using System.Collections.Generic;
using System.Globalization;
using System.Collections;
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 中间柱子
    /// </summary>
    public class CenterPillar : MonoBehaviour
    {
        /// <summary>
        /// 转动速度
        /// </summary>
        [Header("旋转速度")]
        public float RotateSpeed = 0.1f;
        /// <summary>
        /// 柱子上底板个数
        /// </summary>
        [Header("柱子上底板个数")]
        public int groundNumber = 22;

        /// <summary>
        /// 相对高度
        /// </summary>
        [Header("相对高度")]
        public float localHight;

        /// <summary>
        /// 底盘之间的间距
        /// </summary>
        [Header("底盘之间的间距")]
        [Range(2f, 5f)]
        public float interval = 4f;
        /// <summary>
        /// 每过一层的触发器
        /// </summary>
        [Header("每过一层的触发器")]
        public GameObject groundTrigger;

        /// <summary>
        /// 关卡总表
        /// </summary>
        [Header("关卡总表")]
        public HelixJump_LevelConfig levelConfig;
        /// <summary>
        /// 关卡
        /// </summary>
        [Header("关卡")]
        public HelixJump_LevelConfig_1[] _LevelConfig_1;

        /// <summary>
        ///当前关卡
        /// </summary>
        [Header("当前关卡")]
        public int currentLevel = 1;
        /// <summary>
        /// Levels above 20 loop through levels 11 to 20: level 25 gives 15, level 31 gives 11.
        /// </summary>
        private int maxNumberLoopLevel = 20;
        /// <summary>
        /// 循环关卡起始索引
        /// </summary>
        private int loopNum = 10;
        /// <summary>
        /// 可碰撞底盘
        /// </summary>
        [Header("可碰撞底盘")]
        public GameObject[] chassisPrefabs;
        /// <summary>
        /// 扇形障碍物
        /// </summary>
        [Header("扇形障碍物")]
        public GameObject[] sectorPrefabs;
        /// <summary>
        /// 条状障碍物
        /// </summary>
        [Header("条状障碍物")]
        public GameObject boxPrefabs;
        /// <summary>
        /// 地刺障碍物
        /// </summary>
        [Header("地刺障碍物")]
        public GameObject[] spinePrefabs;
        /// <summary>
        /// 伸展障碍物
        /// </summary>
        [Header("伸展障碍物")]
        public GameObject[] reachPrefabs;
        /// <summary>
        /// 钻石
        /// </summary>
        [Header("钻石")]
        public GameObject jewelPrefabs;
        /// <summary>
        /// 钻石所在层索引
        /// </summary>
        private List<int> jewelLayers = new List<int>();

        /// <summary>
        /// 转动状态
        /// </summary>
        [Header("转动状态")]
        public bool isRotate;
        /// <summary>
        /// 障碍物旋转角度
        /// </summary>
        [Header("障碍物旋转角度")]
        public float barrierRotate;
        /// <summary>
        /// 真实柱子
        /// </summary>
        [Header("真实柱子")]
        public GameObject pillar;
        /// <summary>
        /// 天空盒相机
        /// </summary>
        [Header("天空盒相机")]
        public Skybox skyCamera;

        /// <summary>
        /// Mouse position at the previous drag step; each step turns the tower by the horizontal
        /// change since then.
        /// </summary>
        private Vector2 inputPosition;

        public static CenterPillar Instance;

        private float offset;

        /// <summary>
        /// Index into SceneMatrialSetting.Instance.sm that selects chassis and barrier colours; set
        /// in Init.
        /// </summary>
        private int materialCount;

        private int colorNumber;
        private void Awake()
        {
            // Instance is the last CenterPillar to wake; BarrierRotate reads barrierRotate through
            // it.
            Instance = this;
        }

        private void OnEnable()
        {

        }

        private void OnDisable()
        {
            pillar.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {
            RotatePillar();
        }

        void RotatePillar()
        {
            if (Input.GetMouseButtonDown(0))
            {
                inputPosition = Input.mousePosition;
                // Each press starts a new coroutine, which ends on its own when the button is
                // released or isRotate is false.
                StartCoroutine(PillarRotate());
            }
        }

        IEnumerator PillarRotate()
        {
            while (Input.GetMouseButton(0) && isRotate)
            {
                Vector2 mousePos = Input.mousePosition;
                offset = mousePos.x - inputPosition.x;
                inputPosition = Input.mousePosition;
                // Example: a 50 pixel move to the right with RotateSpeed 0.1 turns the tower 5
                // degrees about the downward axis.
                transform.Rotate(Vector3.down * offset * RotateSpeed);
                // The pillar is a separate object, so its angles are copied each step to keep it
                // aligned with the tower.
                pillar.transform.localEulerAngles = transform.localEulerAngles;
                // A zero-second wait resumes the loop on a later frame, so the drag is sampled
                // about once per frame.
                yield return new WaitForSeconds(0);
            }
        }

        public void Init()
        {
            // Starts from the stored colour set; it is replaced below when a new set is chosen.
            materialCount = PlayerPrefs.GetInt(SceneMatrialSetting.Key_MaterialCount);
            transform.localEulerAngles = Vector3.up * 10;
            // Destroy takes effect only at the end of the frame, so the old layers still count as
            // children while new ones are added in this call.
            ClearAll();
            PlayerControl.Instance.extraAddScore = -1;
            // Counts builds in PlayerPrefs. On every third Init the counter returns to 0 and
            // SceneMaterialSet supplies a new colour index: a stored 2 becomes 3, which resets to
            // 0.
            int playGameTimes = PlayerPrefs.GetInt(ConstantMgr.Key_PlayGameTimes);
            playGameTimes += 1;
            if (playGameTimes >= 3) {
                playGameTimes = 0;
                materialCount = SceneMatrialSetting.Instance.SceneMaterialSet();
            }            
            PlayerPrefs.SetInt(ConstantMgr.Key_PlayGameTimes, playGameTimes);
            int levelIndex = ConstantMgr.Instance.LevelCustoms;
            if (levelIndex > maxNumberLoopLevel)
            {
                // Levels 21 and 30 map to 11 and 20, so the loop covers exactly ten levels.
                levelIndex = loopNum + (levelIndex - 1) % (maxNumberLoopLevel - loopNum) + 1;
            }
            currentLevel = levelIndex;
            if (transform.childCount != 0)
            {
                for (int i = transform.childCount - 1; i >= 0; i--)
                {
                    Destroy(transform.GetChild(i).gameObject);
                }
            }

            // The row count of the level config sets the number of layers, and jewel layers are
            // drawn from it before any layer is built.
            groundNumber = _LevelConfig_1[currentLevel - 1].GetCount();
            JewelNumber(groundNumber);

            for (int i = 0; i < groundNumber; i++)
            {
                GameObject g = Instantiate(groundTrigger);
                g.transform.parent = transform;
                // Layers go downward from the tower origin: with interval 4 each is 0.004 local
                // units below the previous, so layer 3 sits at -0.012.
                g.transform.localPosition = Vector3.down * i * interval * 0.001f;
                ParseLevelAsset(i, g);
                // Only the last layer moves the pillar to its world position and shows it.
                if (i == groundNumber - 1)
                {
                    pillar.transform.position = g.transform.position;
                    pillar.SetActive(true);
                }
            }
        }

        private void ClearAll()
        {
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 解析关卡
        /// </summary>
        /// <param name="index"></param>
        /// <param name="ground"></param>
        private void ParseLevelAsset(int index, GameObject ground)
        {
            // currentLevel is 1-based, so level 1 reads _LevelConfig_1[0]; the row index equals
            // the layer index.
            HelixJump_LevelItemInfo_1 item = _LevelConfig_1[currentLevel - 1].GetLevelInfo(index);
            //创建底盘
            string chassisText = item.chassis;
            // chassis holds a 1-based prefab number. The other fields use "NULL" for none and
            // dot-decimal numbers, parsed with InvariantCulture whatever the device locale.
            Create_ResetPos(chassisPrefabs[int.Parse(chassisText) - 1], ground, 0, false);

            //创建障碍方块
            string boxText = item.box;
            if (boxText != "NULL")
            {
                // box lists angles only: "30,120" places two box prefabs at 30 and 120 degrees.
                string[] barrierSite = boxText.Split(',');
                for (int i = 0; i < barrierSite.Length; i++)
                {
                    Create_ResetPos(boxPrefabs, ground, float.Parse(barrierSite[i], CultureInfo.InvariantCulture), false);
                }
            }

            //创建扇形障碍
            string sectorText = item.sector;
            if (sectorText != "NULL")
            {
                string[] sectorContent = sectorText.Split(',');
                for (int i = 0; i < sectorContent.Length; i++)
                {
                    string[] barrierSite;
                    // Each sector entry is prefab-angle-amplitude: "2-90-30" places
                    // sectorPrefabs[1] at 90 degrees swinging about 30 degrees each way, and
                    // amplitude "0" leaves it still.
                    barrierSite = sectorContent[i].Split('-');
                    // This local shadows the drag flag isRotate, so the field is not changed here.
                    bool isRotate = false;
                    if (barrierSite[2] == "0")
                    {
                        isRotate = false;
                    }
                    else
                    {
                        isRotate = true;
                    }
                    // Must be set before Create_ResetPos, because the BarrierRotate added there
                    // copies this value when it is enabled during AddComponent.
                    this.barrierRotate = float.Parse(barrierSite[2], CultureInfo.InvariantCulture);
                    Create_ResetPos(sectorPrefabs[int.Parse(barrierSite[0]) - 1], ground, float.Parse(barrierSite[1], CultureInfo.InvariantCulture), isRotate);
                }
            }

            //创建地刺障碍
            string spineText = item.spine;
            if (spineText != "NULL")
            {
                string[] spineContent = spineText.Split(',');
                for (int i = 0; i < spineContent.Length; i++)
                {
                    string[] barrierSite;
                    // Spine and reach entries are prefab-angle pairs with a 1-based prefab number.
                    barrierSite = spineContent[i].Split('-');
                    Create_ResetPos(spinePrefabs[int.Parse(barrierSite[0]) - 1], ground, float.Parse(barrierSite[1], CultureInfo.InvariantCulture), false);
                }
            }

            //创建伸出障碍
            string reachText = item.reach;
            if (reachText != "NULL")
            {
                string[] reachContent = reachText.Split(',');
                for (int i = 0; i < reachContent.Length; i++)
                {
                    string[] barrierSite;
                    barrierSite = reachContent[i].Split('-');
                    Create_ResetPos(reachPrefabs[int.Parse(barrierSite[0]) - 1], ground, float.Parse(barrierSite[1], CultureInfo.InvariantCulture), false);
                }
            }

            // One jewel is made per matching entry, so a layer picked twice gets two jewels; the
            // angle is a whole degree from 0 to 359.
            for (int i = 0; i < jewelLayers.Count; i++)
            {
                if (index == jewelLayers[i])
                {
                    Create_ResetPos(jewelPrefabs, ground, UnityEngine.Random.Range(0, 360), false);
                }
            }

            // The layer's rotation is applied after its pieces, turning all of them together while
            // their local angles stay relative to it.
            ground.transform.localEulerAngles = Vector3.up * float.Parse(item.rotate, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 设置位置
        /// </summary>
        /// <param name="pre"></param>
        /// <param name="par"></param>
        /// <param name="rotate"></param>
        /// <param name="isRotate"></param>
        private void Create_ResetPos(GameObject pre, GameObject par, float rotate, bool isRotate)
        {
            GameObject g = GameObject.Instantiate(pre);
            g.transform.parent = par.transform;
            // Every piece sits at the same localHight above its layer and differs only in its Y
            // angle.
            g.transform.localPosition = Vector3.up * localHight;
            g.transform.localEulerAngles = Vector3.up * rotate;
            if (isRotate)
            {
                g.AddComponent<BarrierRotate>().enabled = true;
            }
            ChassisColorInit(g);
        }

        private void ChassisColorInit(GameObject chassis)
        {
            // Needs at least one child. The first child's tag decides the colouring: "chassis"
            // colours every child, "barrier" only the first, and any other tag keeps the prefab
            // colour.
            if (chassis.transform.GetChild(0).tag == "chassis")
            {
                for (int i = 0; i < chassis.transform.childCount; i++)
                {
                    // Reading .material gives the renderer its own material copy, so the colour
                    // change does not touch the shared asset.
                    chassis.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = SceneMatrialSetting.Instance.sm[materialCount].chassisColor;
                }
            }
            else if (chassis.transform.GetChild(0).tag == "barrier")
            {
                chassis.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = SceneMatrialSetting.Instance.sm[materialCount].barrierColor;
            }
        }

        public void NextLevel()
        {
            transform.localEulerAngles = Vector3.zero;
            // currentLevel is the mapped level, so past level 20 the looped entry is the one
            // marked passed. LevelCustoms is raised before Init so that Init builds the next
            // level.
            var item = levelConfig.GetLevelInfo(currentLevel);
            item.isPass = true;
            ConstantMgr.Instance.LevelCustoms += 1;
            Init();
            PlayerControl.Instance.Init();
            Debug.LogError(currentLevel);
        }

        public void OnRivive()
        {
            // Init adds layers top to bottom, so child index barrierNum is layer number
            // barrierNum.
            Transform trans = transform.GetChild(PlayerControl.Instance.barrierNum);
            trans.localEulerAngles = Vector3.zero;

            for (int i = trans.childCount - 1; i >= 0; i--)
            {
                Destroy(trans.GetChild(i).gameObject);
            }
            // With the layer reset to zero, the new chassis ends at 10 degrees relative to the
            // tower's parent, the angle Init starts from. With the tower at 130 degrees, for
            // example, the piece is set to -120.
            Create_ResetPos(chassisPrefabs[0], trans.gameObject, -transform.localEulerAngles.y + 10, false);
        }

        /// <summary>
        /// 柱子图片贴图
        /// </summary>
        public void PillarSpriteSet(Texture t)
        {          
            // Each pillar segment gets the texture on its own material copy.
            for (int i = 0; i < pillar.transform.childCount; i++)
            {            
                pillar.transform.GetChild(i).GetComponent<MeshRenderer>().material.mainTexture = t;
            }
        }

        /// <summary>
        /// 钻石的number
        /// </summary>
        /// <param name="number"></param>
        private void JewelNumber(int number)
        {
            jewelLayers.Clear();
            for (int i = 0; i < number; i++)
            {
                // With 22 layers the step is 22/3 = 7, and the int Range excludes its maximum.
                // Picks fall in 1–5, 8–12 and 15–19. From the fourth pick on they start at 22,
                // beyond the last layer index 21, so they match no layer.
                int jewel = UnityEngine.Random.Range(number / 3 * i + 1, number / 3 * (i + 1) - 1);
                jewelLayers.Add(jewel);
            }           
        }
    }
}
