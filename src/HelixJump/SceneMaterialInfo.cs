using System;
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 一套场景配色
    /// </summary>
    [Serializable]
    public class SceneMaterialInfo
    {
        /// <summary>
        /// 底盘颜色
        /// </summary>
        public Color chassisColor;
        /// <summary>
        /// 障碍颜色
        /// </summary>
        public Color barrierColor;
    }
}
