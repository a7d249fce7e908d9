/*
 * Holds one score point's triggered flag and its position index within an obstacle group.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SpinAround
{
    [System.Serializable]
    public class StructScorePoint
    {
        /// <summary>
        /// 是否被选中了
        /// </summary>
        public bool isTrigger = false;

        /// <summary>
        /// 在障碍物组中的索引
        /// </summary>
        public int index;

    }
}
