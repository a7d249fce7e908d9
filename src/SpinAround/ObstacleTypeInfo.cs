/*
 * Holds one obstacle type row and builds it from a list of strings.
 */
using System.Collections.Generic;
using UnityEngine;
using SpinAround;
using System;
namespace SpinAround
{
    [System.Serializable]
    public class ObstacleTypeInfo {
        public int id; //索引

        public ObstacleType type;//类型
        public string prefabName;//prefab 
        public string dec; //描述

        /// <summary>
        /// The columns are id, type as an integer cast to ObstacleType, prefab name and
        /// description; int.Parse throws FormatException on non-numeric text.
        /// </summary>
        public static ObstacleTypeInfo Parse(List<string> list)
        {
           ObstacleTypeInfo info = new ObstacleTypeInfo() {
                id = int.Parse(list[0]),
                type = (ObstacleType)int.Parse(list[1]),
                prefabName = list[2],
                dec = list[3]
            };
            return info;
        }

    }
}
