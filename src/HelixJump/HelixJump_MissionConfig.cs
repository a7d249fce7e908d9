/*
 * Holds mission rows parsed from a table and looks them up by their index field. Reset rebuilds
 * the serialized list. InintDict turns it into a map in which a later row with the same index
 * replaces an earlier one. GetMissionInfo builds that map on first use and returns null for
 * unknown indices.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HelixJump
{
    public class HelixJump_MissionConfig : AbstractConfig
    {
        /// <summary>
        /// 成就Dic
        /// </summary>
        private Dictionary<int, HelixJump_MissionItemInfo> _dic;

        /// <summary>
        /// 成就Info
        /// </summary>
        [SerializeField]
        private List<HelixJump_MissionItemInfo> _missionItemInfo;

        public override void Reset(List<List<string>> data)
        {
            if (_missionItemInfo == null)
            {
                this._missionItemInfo = new List<HelixJump_MissionItemInfo>();
            }
            else
            {
                this._missionItemInfo.Clear();
            }
            foreach (var list in data)
            {
                _missionItemInfo.Add(HelixJump_MissionItemInfo.Parse(list));
            }
        }

        public override void GenaralLiat()
        {
        }

        public override void InintDict()
        {
            if (_dic == null)
            {
                _dic = new Dictionary<int, HelixJump_MissionItemInfo>();
            }
            else
            {
                _dic.Clear();
            }
            foreach (HelixJump_MissionItemInfo item in _missionItemInfo)
            {
                _dic[item.index] = item;
            }

        }

        /// <summary>
        /// The map is built only while it is null, so after a later Reset it keeps the old rows
        /// until InintDict is called again.
        /// </summary>
        public HelixJump_MissionItemInfo GetMissionInfo(int index)
        {
            HelixJump_MissionItemInfo info = null;
            if (_dic == null)
            {
                InintDict();
            }
            if (_dic.ContainsKey(index))
            {
                info = _dic[index];
            }
            return info;
        }

    }
}
