/*
 * Places a stage's obstacles under the obstacle transform and adds an ObstacleGroup whose
 * rotateSpeeds follow the same order as the placed obstacles.
 */
using System.Collections.Generic;
using UnityEngine;
using SpinAround;
namespace SpinAround
{
    /// <summary>
    /// 用障碍物信息组装道路切片上的障碍物
    /// </summary>
    public class RoadClip : MonoBehaviour
    {
        //所有的障碍物的道路的切片都在这个transform下
        public Transform obstacle;

        public void GenerateRoadClip(List<ObstacleInfo> list, obstacleTypeConfig obsType, obstacleListConfig oblist) {
            ObstacleGroup group = obstacle.gameObject.AddComponent<ObstacleGroup>();
            List<float> speeds = new List<float>();
            Debug.LogError("GenerateRoadClip" + list.Count);
            foreach (ObstacleInfo info in list) {
                // Maps the obstacle's type to a prefab name through obstacleTypeConfig, then
                // fetches the object by that name from obstacleListConfig.
                string prefabname = obsType.GetTypeInfo(info.obType).prefabName;
                GameObject obstacleGo = oblist.GetObstaclePrefab(prefabname);
                speeds.Add(info.dynamicSpeed);
                obstacleGo.transform.SetParent(obstacle);
                obstacleGo.transform.localPosition = info.postion;
                obstacleGo.transform.localRotation = info.rotation;
            }
            // Speeds are appended in list order, so speed i belongs to the i-th obstacle added
            // here.
            group.rotateSpeeds = speeds;
        }



    }
}
