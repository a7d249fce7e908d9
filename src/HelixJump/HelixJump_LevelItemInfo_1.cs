using System;
using System.Collections.Generic;

namespace HelixJump
{
    /// <summary>
    /// 一关中一层的内容, read by CenterPillar.ParseLevelAsset
    /// </summary>
    [Serializable]
    public class HelixJump_LevelItemInfo_1
    {
        /// <summary>
        /// 底盘编号 "n"
        /// </summary>
        public string chassis;
        /// <summary>
        /// 条状障碍角度 "a,b" 或 NULL
        /// </summary>
        public string box;
        /// <summary>
        /// 扇形障碍 "n-角度-摆动幅度,..." 或 NULL
        /// </summary>
        public string sector;
        /// <summary>
        /// 地刺障碍 "n-角度,..." 或 NULL
        /// </summary>
        public string spine;
        /// <summary>
        /// 伸出障碍 "n-角度,..." 或 NULL
        /// </summary>
        public string reach;
        /// <summary>
        /// 整层旋转角度
        /// </summary>
        public string rotate;

        public static HelixJump_LevelItemInfo_1 Parse(List<string> list)
        {
            return new HelixJump_LevelItemInfo_1()
            {
                chassis = list[0],
                box = list[1],
                sector = list[2],
                spine = list[3],
                reach = list[4],
                rotate = list[5],
            };
        }
    }
}
