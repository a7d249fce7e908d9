/*
 * One row of the level table: Parse reads only the first column, with int.Parse, so a non-numeric
 * cell throws, and isPass starts false.
 */
using System;
using System.Collections.Generic;

namespace HelixJump
{
    /// <summary>
    /// 关卡总表的一行
    /// </summary>
    [Serializable]
    public class HelixJump_LevelItemInfo
    {
        /// <summary>
        /// 关卡编号
        /// </summary>
        public int index;
        /// <summary>
        /// 是否已通过
        /// </summary>
        public bool isPass;

        public static HelixJump_LevelItemInfo Parse(List<string> list)
        {
            return new HelixJump_LevelItemInfo()
            {
                index = int.Parse(list[0]),
            };
        }
    }
}
