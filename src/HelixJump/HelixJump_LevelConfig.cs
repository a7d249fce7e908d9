/*
 * Holds the level table and looks its rows up by level number. Reset replaces the list with one
 * parsed row per table line, InintDict rebuilds the dictionary from that list, and GetLevelInfo
 * builds the dictionary on its first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 关卡总表, looked up by level number.
    /// </summary>
    public class HelixJump_LevelConfig : AbstractConfig
    {
        private Dictionary<int, HelixJump_LevelItemInfo> _dic;

        /// <summary>
        /// 关卡Info
        /// </summary>
        [SerializeField]
        private List<HelixJump_LevelItemInfo> _list;

        public override void Reset(List<List<string>> data)
        {
            // The first Reset creates the list; later ones empty it before refilling.
            if (_list == null)
            {
                this._list = new List<HelixJump_LevelItemInfo>();
            }
            else
            {
                this._list.Clear();
            }
            foreach (var list in data)
            {
                _list.Add(HelixJump_LevelItemInfo.Parse(list));
            }
        }

        public override void GenaralLiat()
        {
        }

        public override void InintDict()
        {
            if (_dic == null)
            {
                _dic = new Dictionary<int, HelixJump_LevelItemInfo>();
            }
            else
            {
                _dic.Clear();
            }
            foreach (HelixJump_LevelItemInfo item in _list)
            {
                // Rows sharing a level number leave only the later row in the dictionary.
                _dic[item.index] = item;
            }
        }

        /// <summary>
        /// Returns null for an unknown level.
        /// </summary>
        public HelixJump_LevelItemInfo GetLevelInfo(int level)
        {
            HelixJump_LevelItemInfo info = null;
            // Built only when missing, so after a later Reset InintDict must be called again for
            // lookups to see the new rows.
            if (_dic == null)
            {
                InintDict();
            }
            _dic.TryGetValue(level, out info);
            return info;
        }
    }
}
