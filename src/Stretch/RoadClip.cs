/*
 * Builds road clips from NodeInfo lists. Each node gets a prefab placed at a running position, a
 * coin spawner halfway back along the last gap, and a RoadItemInfo record. The records and
 * spawners are stored on the NodeGroup and CoinGround components, where later code pairs them with
 * the nodes. moveSpeed and RoadItemInfo are serializable data holders for this.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Stretch
{
    [System.Serializable]
    public class moveSpeed
    {
        public MoveAxis moveAxis;
        public float speed;

        public moveSpeed(MoveAxis ma,float s)
        {
            moveAxis = ma;
            speed = s;
        }
    }

    [System.Serializable]
    //单个Node信息
    public class RoadItemInfo
    {
        /// <summary>
        /// Set to the record's position in the list, so it numbers nodes across calls.
        /// </summary>
        public int index;
        public Direction dirType;
        public float spacing;
        public MoveAxis MoveAxis;

        public RoadItemInfo(int i, Direction d, float s,MoveAxis ma)
        {
            index = i;
            dirType = d;
            spacing = s;
            MoveAxis = ma;
        }
    }

    //RoadClip是根据配置来动态生成RoadClip的每个NodeItem
    public class RoadClip : MonoBehaviour
    {
        public Transform NodeGround;
        public Transform CoinGround;

        [Header("钻石生成器")]
        public GameObject spawnerCoin;

        /// <summary>
        /// A field, so positions continue from where the previous call stopped.
        /// </summary>
        private Vector3 nodePos = Vector3.zero;
        private Vector3 coinPos = Vector3.zero;

        //创建RoadClip的方法

        public void GenerateRoadClip(List<NodeInfo> list, NodeTypeConfig nodeType, NodeListConfig nodelist)
        {
            // The first call adds a NodeGroup and CoinGround to these transforms; a later call adds
            // its nodes and coins to them, numbering its nodes on from the earlier ones.
            NodeGroup node = NodeGround.GetComponent<NodeGroup>();
            if (node == null) node = NodeGround.gameObject.AddComponent<NodeGroup>();
            CoinGround coin = CoinGround.GetComponent<CoinGround>();
            if (coin == null) coin = CoinGround.gameObject.AddComponent<CoinGround>();
            List<RoadItemInfo> rList = node.roadItemInfos ?? new List<RoadItemInfo>();
            List<Spawner> spawners = coin.coinSpawners ?? new List<Spawner>();
            Debug.LogError("GenerateRoadClip" + list.Count);
            foreach (var nodeInfo in list)
            {
                //根据类型获取Prefab名字
                string prefabName = nodeType.GetTypeInfo(nodeInfo.nodeType).prefabName;
                //获取Prefab
                GameObject go = nodelist.GetNodePrefab(prefabName);
                //摆放到NodeGround下
                go.transform.SetParent(NodeGround);
                //生成钻石
                GameObject coinGO = Instantiate(spawnerCoin);
                coinGO.transform.SetParent(CoinGround);
                spawners.Add(coinGO.GetComponent<Spawner>());
                RoadItemInfo ri =
                    new RoadItemInfo(rList.Count, nodeInfo.dir, nodeInfo.spacing, nodeInfo.moveAxis);
                rList.Add(ri);
                //摆放的位置
                if (nodeInfo.dir == Direction.Right)
                {
                    // Example from z 0 with spacing 10: the node goes to z 10 and its coin to z 5.
                    nodePos.z += nodeInfo.spacing;
                    coinPos = nodePos;
                    coinPos.z = coinPos.z - nodeInfo.spacing / 2;
                }
                else
                {
                    // Left nodes advance along -x and their coin sits spacing/2 back toward +x.
                    nodePos.x -= nodeInfo.spacing;
                    coinPos = nodePos;
                    coinPos.x = coinPos.x + nodeInfo.spacing / 2;
                }

                go.transform.localPosition = nodePos;
                // Coins are always placed at a height of 43 in CoinGround's local space.
                coinPos.y = 43;
                coinGO.transform.localPosition = coinPos;
            }

            // NodeGroup.ReturnRoadItems pairs child RoadItems with these records by position, so
            // list order must match child order.
            node.roadItemInfos = rList;
            coin.coinSpawners = spawners;
        }

        private Spawner InstantiateSpawner()
        {
            GameObject coin = Instantiate(spawnerCoin);
            return coin.GetComponent<Spawner>();
        }
    }
}
