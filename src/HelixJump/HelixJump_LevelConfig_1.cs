using System.Collections.Generic;
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 一关的关卡表: one row a layer, from the top down, read by position.
    /// </summary>
    public class HelixJump_LevelConfig_1 : AbstractConfig
    {
        /// <summary>
        /// 每层信息
        /// </summary>
        [SerializeField]
        private List<HelixJump_LevelItemInfo_1> _list;

        public override void Reset(List<List<string>> data)
        {
            if (_list == null)
            {
                this._list = new List<HelixJump_LevelItemInfo_1>();
            }
            else
            {
                this._list.Clear();
            }
            foreach (var list in data)
            {
                _list.Add(HelixJump_LevelItemInfo_1.Parse(list));
            }
        }

        public override void GenaralLiat()
        {
        }

        /// <summary>
        /// Rows are read by position, so there is no lookup to build.
        /// </summary>
        public override void InintDict()
        {
        }

        /// <summary>
        /// 层数
        /// </summary>
        public int GetCount()
        {
            return _list.Count;
        }

        /// <summary>
        /// 第index层(从0开始)
        /// </summary>
        public HelixJump_LevelItemInfo_1 GetLevelInfo(int index)
        {
            return _list[index];
        }
    }
}
