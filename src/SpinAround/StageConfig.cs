/*
 * Keeps stage rows parsed from string tables and looks them up by stageId. reset fills the
 * serialized list, and initDict, run lazily by the getters, maps each stageId to its row, with a
 * later duplicate replacing an earlier one.
 */
using System.Collections.Generic;
using UnityEngine;
using SpinAround;
namespace SpinAround
{
    public class StageConfig : AbstractConfig
    {
        /// <summary>
        /// 每个关卡信息
        /// </summary>
        [SerializeField]
        private List<StageInfo> _stageInfos;

        private Dictionary<int, StageInfo> _dic;

        

        public override void reset(List<List<string>> data)
        {
            if (_stageInfos == null)
            {
                _stageInfos = new List<StageInfo>();
            }
            else
                _stageInfos.Clear();
            foreach (List<string> i in data)
            {
                _stageInfos.Add(StageInfo.Parse(i));

            }
        }

        public override void generalList()
        {
        }

        public override void initDict()
        {
            if (_dic == null)
            {
                _dic = new Dictionary<int, StageInfo>();
            }
            else
                _dic.Clear();
            foreach (StageInfo item in _stageInfos)
            {
                _dic[item.stageId] = item;
            }
        }


        /// <summary>
        /// Returns null for an unknown id instead of throwing, so callers must handle a missing
        /// stage.
        /// </summary>
        public StageInfo GetStageInfo(int sId) {
            StageInfo info=null;
            if (_dic == null) {
                initDict();
            }

            if (_dic.ContainsKey(sId))
            {
                info = _dic[sId];
            }
            return info;
        }

        /// <summary>
        /// Counts distinct stage ids, which can be fewer than the parsed rows when ids repeat.
        /// </summary>
        public int GetStageNum()
        {
            if (_dic == null)
            {
                initDict();
            }
            return _dic.Count;
        }
    }




}
