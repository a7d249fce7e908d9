using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using SpinAround;
namespace SpinAround
{
    /// <summary>
    /// One row of the obstacle table. The columns are id, type, turning speed, position x y z and
    /// rotation x y z in degrees.
    /// </summary>
    [System.Serializable]
    public class ObstacleInfo
    {
        public int id; //索引
        public ObstacleType obType; //类型
        public float dynamicSpeed; //转速
        public Vector3 postion; //位置
        public Quaternion rotation; //旋转

        public static ObstacleInfo Parse(List<string> list)
        {
            ObstacleInfo info = new ObstacleInfo()
            {
                id = int.Parse(list[0]),
                obType = (ObstacleType)int.Parse(list[1]),
                dynamicSpeed = float.Parse(list[2], CultureInfo.InvariantCulture),
                postion = new Vector3(float.Parse(list[3], CultureInfo.InvariantCulture), float.Parse(list[4], CultureInfo.InvariantCulture), float.Parse(list[5], CultureInfo.InvariantCulture)),
                rotation = Quaternion.Euler(float.Parse(list[6], CultureInfo.InvariantCulture), float.Parse(list[7], CultureInfo.InvariantCulture), float.Parse(list[8], CultureInfo.InvariantCulture))
            };
            return info;
        }
    }
}
