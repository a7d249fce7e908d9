/*
 * One row of the mission table: Parse reads only the first column as the number, with int.Parse,
 * which throws on a non-numeric cell.
 */
using System;
using System.Collections.Generic;

namespace HelixJump
{
    /// <summary>
    /// 成就表的一行
    /// </summary>
    [Serializable]
    public class HelixJump_MissionItemInfo
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int index;

        public static HelixJump_MissionItemInfo Parse(List<string> list)
        {
            return new HelixJump_MissionItemInfo()
            {
                index = int.Parse(list[0]),
            };
        }
    }
}
