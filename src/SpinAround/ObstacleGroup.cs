/*
 * Holds per-obstacle rotation speeds for the obstacles under this object. ReturnScorePointList
 * pairs each ObstacleItem child with the speed at the same position and turns rotation on for
 * non-zero speeds. It also numbers each score point by that position and returns the score points
 * in child order.
 */
using System.Collections.Generic;
using UnityEngine;
using SpinAround;
namespace SpinAround
{
    /// <summary>
    /// 将障碍物组装在一个父节点中 方便管理
    /// </summary>
    public class ObstacleGroup : MonoBehaviour
    {
        /// <summary>
        /// 每个障碍物 转速
        /// </summary>
        public List<float> rotateSpeeds;

        // Use this for initialization
        void Start()
        {
 
        }

        // Update is called once per frame
        void Update()
        {

        }
        //为每个障碍物设置转速 并收集分数点触发器
        public List<ScorePointTrigger> ReturnScorePointList()
        {
            // Inactive children are included, and rotateSpeeds needs at least as many entries as
            // there are ObstacleItem children, matched by position.
            ObstacleItem[] list = transform.GetComponentsInChildren<ObstacleItem>(true);
            List<ScorePointTrigger> scorePoints = new List<ScorePointTrigger>();
            for (int i = 0; i < list.Length; ++i)
            {
                // A speed of 0 leaves the item unrotated; any other value, negative ones included,
                // turns rotation on.
                list[i].isRotate = rotateSpeeds[i] != 0;
                list[i].rotateSpeed = rotateSpeeds[i];
                list[i].sPoint._struct.index = i;
                scorePoints.Add(list[i].sPoint);
            }
            return scorePoints;
        }
        /// <summary>
        /// 障碍物旋转
        /// </summary>
        /// <param name="list"></param>
        private void InitObstacleItem(List<ObstacleItem> list) {
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].isRotate = rotateSpeeds[i] != 0;
                list[i].rotateSpeed = rotateSpeeds[i];
            }
        }
    }
}
