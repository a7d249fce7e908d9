using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using SpinAround;
namespace SpinAround
{
    /// <summary>
    /// One row of the stage table. Its stageName also selects the road prefab in roadListConfig.
    /// </summary>
    [System.Serializable]
    public class StageInfo
    {
        /// <summary>
        /// 关卡索引
        /// </summary>
        public int stageId;
        /// <summary>
        /// 关卡名称
        /// </summary>
        public string stageName;
        /// <summary>
        /// 关卡描述
        /// </summary>
        public string desc;
        /// <summary>
        /// 关卡开始障碍物索引
        /// </summary>
        public int startObId;
        /// <summary>
        /// 关卡结束障碍物索引
        /// </summary>
        public int endObId;
        /// <summary>
        /// 关卡速度
        /// </summary>
        public float speed;
        /// <summary>
        /// 关卡长度
        /// </summary>
        public int length;


        /// <summary>
        /// The columns are id, name, description, start obstacle, end obstacle, speed and length.
        /// The speed is read with a dot as decimal separator, whatever the device's culture.
        /// </summary>
        public static StageInfo Parse(List<string> list)
        {
            StageInfo info = new StageInfo()
            {
                stageId = int.Parse(list[0]),
                stageName = list[1],
                desc = list[2],
                startObId = int.Parse(list[3]),
                endObId = int.Parse(list[4]),
                speed = float.Parse(list[5], CultureInfo.InvariantCulture),
                length =int.Parse(list[6])
            };
            return info;
        }

    }
}
