using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stretch
{
    /// <summary>
    /// Builds the level's road and runs each turn: the bridge falls, then the car either drives
    /// to the next node or dies.
    /// </summary>
    public class RoadMgr : MonoBehaviour
    {
        public static RoadMgr Instance;

        [Header("道路切片")]
        public RoadClip roadClip;
        [Header("Node类型表")]
        public NodeTypeConfig nodeTypeConfig;
        [Header("Node资源引用")]
        public NodeListConfig nodeListConfig;
        [Header("关卡的Node")]
        public List<NodeInfo> nodeInfos;
        [Header("桥Prefab")]
        public GameObject bridgePrefab;

        /// <summary>
        /// Set when a stretch ends; Bridge clears it when the next stretch starts. Landing reports
        /// count only while it is set.
        /// </summary>
        public bool isStretched;

        public List<RoadItem> roadItems;
        //车所在的Node
        public int curIndex;
        public Bridge curBridge;

        private CarState carState;
        private int landIndex = -1;
        private int perfectNum;

        private void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            GenerateLevelRoad();
        }

        /// <summary>
        /// 生成整个关卡: the car starts on node 0 with a bridge toward node 1.
        /// </summary>
        public void GenerateLevelRoad()
        {
            roadClip.GenerateRoadClip(nodeInfos, nodeTypeConfig, nodeListConfig);
            roadItems = roadClip.NodeGround.GetComponent<NodeGroup>().ReturnRoadItems();
            roadClip.CoinGround.GetComponent<CoinGround>().InitCoinSpawner();
            curIndex = 0;
            CreateBridge();
        }

        //在当前Node上朝下一个Node放一座新桥
        private void CreateBridge()
        {
            RoadItem item = roadItems[curIndex];
            bool right = roadItems[curIndex + 1].dir == Direction.Right;
            curBridge = Instantiate(bridgePrefab).GetComponent<Bridge>();
            curBridge.bridgeType = right ? BridgeType.Right : BridgeType.Left;
            // The bridge stands upright until it falls: -90 about x for Right, about z for Left.
            curBridge.bridge.transform.localRotation = Quaternion.Euler(right ? new Vector3(-90, 0, 0) : new Vector3(0, 0, -90));
            curBridge.transform.SetParent(right ? item.Right : item.Left, false);
        }

        /// <summary>
        /// A node's trigger reports where the bridge's end is. The last report of a turn counts.
        /// </summary>
        public void ReSetCarState(CarState state, int index)
        {
            if (!isStretched)
                return;
            carState = state;
            landIndex = index;
        }

        public IEnumerator StartAnimationQueue()
        {
            isStretched = true;
            landIndex = -1;
            yield return StartCoroutine(curBridge.bridgeAnimation());
            if (landIndex != curIndex + 1)
            {
                //没搭到下一个Node: 桥掉落, 车死亡, 镜头震动, 然后停止游戏
                yield return StartCoroutine(curBridge.Die(Player.Instance.Die));
                CameraFollow.Instance.VibrateCamera(3f, 0.2f, Player.Instance.Pause);
                yield break;
            }

            RoadItem item = roadItems[landIndex];
            item.StopNodeAnimator();
            if (carState == CarState.perfect)
            {
                // A perfect right after a perfect is a combo.
                perfectNum++;
                item.PerfectTriggerMaterial(new PerfectInfo { nodeModeTop = item.prefectMaterialTop, nodeModeDown = item.prefectMaterialDown }, carState);
                item.PerfectEffectByState(perfectNum > 1 ? EffectType.comboPerfect : EffectType.perfect);
            }
            else
            {
                perfectNum = 0;
                item.PerfectEffectByState(EffectType.safe);
            }

            curIndex = landIndex;
            bool hasNext = curIndex + 1 < roadItems.Count;
            Action turn = null;
            // The car turns where the road turns, toward the next node's direction.
            if (hasNext && roadItems[curIndex + 1].dir != item.dir)
                turn = roadItems[curIndex + 1].dir == Direction.Left ? new Action(Player.Instance.TurnLeft) : Player.Instance.TurnRight;
            StartCoroutine(CameraFollow.Instance.moveCameraAnimation(item.spacing));
            yield return StartCoroutine(Player.Instance.moveCarAnimation(item.standardPos.position, turn));
            if (hasNext)
                CreateBridge();
        }

        /// <summary>
        /// 屏幕坐标: where the object shows on the main camera's screen.
        /// </summary>
        public Vector3 GetUIPoint(Transform trans)
        {
            return Camera.main.WorldToScreenPoint(trans.position);
        }
    }
}
