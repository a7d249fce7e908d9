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
            // A new ObstacleGroup is added on every call.
            ObstacleGroup go = obstacle.gameObject.AddComponent<ObstacleGroup>();
            List<float> tmpList = new List<float>();
            Debug.LogError("GenerateRoadClip" + list.Count);
            foreach (ObstacleInfo info in list) {
                string prefabname = obsType.GetTypeInfo(info.obType).prefabName;
                GameObject go1 = oblist.GetObstaclePrefab(prefabname);
                // Speeds are stored in parenting order, which is the child order ObstacleGroup
                // later pairs with them.
                tmpList.Add(info.dynamicSpeed);
                go1.transform.SetParent(obstacle);
                go1.transform.localPosition = info.postion;
                go1.transform.localRotation = info.rotation;
            }
            go.rotateSpeeds = tmpList;
        }



    }
}
