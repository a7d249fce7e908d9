using System.Collections.Generic;
using UnityEngine;
using SpinAround;

namespace SpinAround
{
    public class RoadMgr : MonoBehaviour
    {
        private RorateContorl rotateCtr;
        public static RoadMgr Instance;
        [Header("道路资源引用")]
        public roadListConfig roadListConfig;
        //道路配置文件
        [Header("关卡信息")]
        public StageConfig stageConfig;

        public bool isCombo = false;

        public int comBoNum;
        public List<ScorePointTrigger> Spoints = new List<ScorePointTrigger>();

        private void Awake()
        {
            Instance = this;
            rotateCtr = GetComponent<RorateContorl>();
        }
        // Use this for initialization
        void Start()
        {
            InitData();
        }


        private void InitData() {
            this.GenerateLevelRoad(SceneControl.Instance.CurLevel);
        }
        /// <summary>
        /// 用来获取当前道路资源的索引 
        /// </summary>
        /// <returns></returns>
        public int GetCurRoadIndex() {
            // Levels up to the number of road prefabs map directly to stage ids. Beyond that,
            // levels loop through the later roads.
            //超出道路数量后是无尽关卡 索引从16开始循环
            if (SceneControl.Instance.CurLevel > this.roadListConfig.ReturnRoadClipNum())
            {
                int roadNum = this.roadListConfig.ReturnRoadClipNum();
                // Example with 20 roads at level 23: 16 + (2 % 4) = 18. Levels 21 to 24 give
                // 16, 17, 18 and 19, and level 25 goes back to 16. This must stay the same as the
                // mapping in GenerateLevelRoad.
                return 16 + (SceneControl.Instance.CurLevel - roadNum - 1) % (roadNum - 16);
            }

            return SceneControl.Instance.CurLevel;
        }

        /// <summary>
        /// 生成整个关卡
        /// </summary>
        public void GenerateLevelRoad(int StageId)


        {
   
            if (StageId > this.roadListConfig.ReturnRoadClipNum()) {
                int roadNum = this.roadListConfig.ReturnRoadClipNum();
                // This is the same wrap as in GetCurRoadIndex, so the road and the progress bar
                // refer to the same stage.
                StageId = 16 + (StageId - roadNum - 1) % (roadNum - 16);
            }
            //根据关卡信息找到道路切片的索引
            //然后找到切片
            GameObject roadClip = this.roadListConfig.GetRoadPrefab(this.stageConfig.GetStageInfo(StageId).stageName);
            //绑定到根节点下
            roadClip.transform.SetParent(transform);
            roadClip.transform.localPosition = Vector3.zero;
            roadClip.transform.localEulerAngles = Vector3.zero;
			roadClip.transform.localScale = Vector3.one;
            // The previous road is destroyed before the new one is handed to the rotation control.
            // Unity performs the destruction at the end of the frame.
            Destroy(rotateCtr.targetCy);
            //这个关卡的速度
            Player.Instance.speed = this.stageConfig.GetStageInfo(StageId).speed;
            rotateCtr.targetCy = roadClip;

            ObstacleGroup group = roadClip.GetComponentInChildren<ObstacleGroup>();

            // Score points are indexed in obstacle order within the new road. The old list is
            // replaced.
            Spoints = group.ReturnScorePointList();

           
        }

        /// <summary>
        /// 设置是否进入连击状态
        /// </summary>
        /// <param name="state"></param>
        public void SetComboState(bool state) {
            this.isCombo = state;
        }
        /// <summary>
        /// 返回是否进入连击状态 以及分数
        /// </summary>
        /// <param name="i"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public bool CheckComboState(int i,out int num) {
            num = 0;
            if (i == 0) return false;
            if (this.Spoints == null) return false;
            if (this.Spoints[i - 1]._struct.isTrigger)
            {
                this.comBoNum++;
                num = this.comBoNum;
                return true;
            }
            else
            {
                this.comBoNum = 0;
                return false;
            }
        }
    }
}
