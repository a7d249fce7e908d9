/*
 * Parses skin rows from a table and serves them grouped by skin type. Reset fills the serialized
 * list through HelixJump_SkinItemInfo.Parse. InintDict groups the rows by skinType and sorts each
 * group by index. The getters build those groups on first use, then return single rows, whole
 * groups, the type count or the dictionary itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HelixJump
{

    [Serializable]
    public class HelixJump_SkinItemInfo
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int index;
        /// <summary>
        /// 皮肤类型
        /// </summary>
        public int skinType;
        /// <summary>
        /// 皮肤图片
        /// </summary>
        public string iconName;
        /// <summary>
        /// 获取方式
        /// </summary>
        public GetType getType;
        /// <summary>
        /// 购买所需要的钻石
        /// </summary>
        public int num;
        /// <summary>
        /// 材质球
        /// </summary>
        public string meterialName;
        /// <summary>
        /// 退回钻石
        /// </summary>
        public int backJewel;

        /// <summary>
        /// Column order differs from field order: column 0 is skinType and column 1 is index. A row
        /// needs at least seven columns, and int.Parse throws on a non-numeric cell.
        /// </summary>
        public static HelixJump_SkinItemInfo Parse(List<string> list)
        {
            return new HelixJump_SkinItemInfo()
            {
                skinType = int.Parse(list[0]),
                index = int.Parse(list[1]),
                iconName = list[2],
                getType =(GetType)int.Parse(list[3]),
                num = int.Parse(list[4]),
                meterialName = list[5],
                backJewel= int.Parse(list[6]),
            };
        }

    }

    public class HelixJump_SkinConfig : AbstractConfig
    {
        /// <summary>
        /// 皮肤类型对应Dic
        /// </summary>
        private Dictionary<int, List<HelixJump_SkinItemInfo>> _dic;

        /// <summary>
        /// 皮肤Info
        /// </summary>
        [SerializeField]
        private List<HelixJump_SkinItemInfo> _list;

        private Dictionary<SkinType, List<HelixJump_SkinItemInfo>> _skinDicByType;


        public override void Reset(List<List<string>> data)
        {
            if (_list == null)
            {
                this._list = new List<HelixJump_SkinItemInfo>();
            }
            else
            {
                this._list.Clear();
            }
            foreach (var list in data)
            {
                _list.Add(HelixJump_SkinItemInfo.Parse(list));
            }

        }

        public override void GenaralLiat()
        {
        }

        public override void InintDict()
        {
            if (_dic == null)
            {
                _dic = new Dictionary<int, List<HelixJump_SkinItemInfo>>();
            }
            else
            {
                _dic.Clear();
            }
            // Example: rows of type 2 with index 9, 3 and 5 end up as the list [3, 5, 9] under key
            // 2.
            foreach (HelixJump_SkinItemInfo item in _list)
            {
                if (_dic.ContainsKey(item.skinType) == false)
                {
                    _dic[item.skinType] = new List<HelixJump_SkinItemInfo>();
                }
                _dic[item.skinType].Add(item);
            }
            foreach (var item in _dic.Values)
            {
                item.Sort((a, b) => a.index.CompareTo(b.index));
            }
        }
        /// <summary>
        /// 索引从1开始
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public HelixJump_SkinItemInfo GetSkinInfo(SkinIndex index)//索引从1开始
        {
            // As in every getter here, groups are built only while _dic is null, so a later Reset
            // is not reflected until InintDict runs again.
            if (_dic == null)
            {
                InintDict();
            }
            // index.index is a 1-based position in the sorted group, not an index value: in the
            // group [3, 5, 9], position 2 gives the row with index 5. An unknown type throws
            // KeyNotFoundException, and a position outside the group throws
            // ArgumentOutOfRangeException.
            return _dic[index.type][index.index - 1];
        }



        public List<HelixJump_SkinItemInfo> GetSkinGroupInfo(int type)
        {
            if (_dic == null)
            {
                InintDict();
            }
            
            // Returns the list the dictionary holds, so caller changes alter the config's own
            // data; an unknown type throws KeyNotFoundException.
            return  _dic[type];
        }

        //获取皮肤种类个数
        public int ReturnTypeNum()
        {
            if (_dic == null)
            {
                InintDict();
            }
           return _dic.Count;
        }
        /// <summary>
        /// 返回Dic
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, List<HelixJump_SkinItemInfo>> GetDic()
        {
            if (_dic == null)
            {
                InintDict();
            }
            return _dic;
        }

    }
}
