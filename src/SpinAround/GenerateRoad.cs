/*
 * Builds the obstacles for one stage on Start. It reads the stage's obstacle id range from
 * stageConfig, looks up each ObstacleInfo in obConfig, and hands that list, with the type and
 * prefab configs, to the RoadClip component on roadClip.
 */
using System.Collections.Generic;
using UnityEngine;
using SpinAround;
namespace SpinAround
{
    /// <summary>
    /// 用于小关卡的拼装
    /// </summary>
    public class GenerateRoad : MonoBehaviour
    {

        //根据路径 到stageconfig当中获取该关卡的信息
        public int stageId;
        

        public StageConfig stageConfig;
        public obstacleConfig obConfig;
        public obstacleTypeConfig obTypeConfig;
        public obstacleListConfig obListConfig;
        

        public GameObject roadClip;



        // Use this for initialization
        void Start()
        {
            StartGenerate();
        }

        // Update is called once per frame
        void Update()
        {

        }

        //拼装道路上的障碍物
        private List<ObstacleInfo> MixRoadInfo(int stageId) {
            List<ObstacleInfo> list = new List<ObstacleInfo>();
            //首先拿到这个小关卡的信息
            StageInfo info = stageConfig.GetStageInfo(stageId);
            int s = info.startObId;
            int e = info.endObId;
            Debug.LogError("startObId " + s + "endObId " +e);
            // The end id is exclusive: startObId 3 and endObId 6 add obstacles 3, 4 and 5, and
            // equal ids give an empty list.
            for (int i = s; i < e; ++i) {
                Debug.LogError("ddd");
                list.Add(obConfig.GetObstacleInfo(i));
            }
            return list;
        }


        /// <summary>
        /// roadClip must carry a RoadClip component, and stageId must exist in stageConfig, because
        /// GetStageInfo returns null for an unknown id.
        /// </summary>
        private void StartGenerate()
        {
            //把这个小关卡的障碍物放到道路切片上
            roadClip.GetComponent<RoadClip>().GenerateRoadClip(MixRoadInfo(stageId), obTypeConfig, obListConfig);
        }
    }
}
