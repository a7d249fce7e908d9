/*
 * Loads skin rows from string tables into a serialized list and groups them by skinType for
 * lookup. reset parses the rows, and initDict, run lazily by the getters when the dictionary is
 * missing, buckets the rows by skinType and sorts each bucket by index. GetSkinInfo then picks an
 * entry by its 1-based position within its type's bucket.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SpinAround;
using SpiralRush;
namespace SpinAround
{
	[System.Serializable]
	public class SkinItemInfo
	{
		public int index;
		public int skinType; //加入这个参数 将所有index 序号都不停 然后给不同的type分类 这样皮肤也不用挨个排序 直接按type调用
		//上图标的图片名字
		public string iconName;
		
		public GetType getType;
		public int num;
		//在settingMgr 上挂好对应的资源
		public string meterialName;
		//该皮肤返回的宝石数量
		public int backJewel;
		/// <summary>
		/// The column order is skinType, index, icon name, getType, num, material name and
		/// backJewel; a non-integer in any numeric column makes int.Parse throw.
		/// </summary>
		public static SkinItemInfo Parse(List<string> list)
		{
			SkinItemInfo info = new SkinItemInfo(){
				skinType = int.Parse(list[0]),
				index = int.Parse(list[1]),
				iconName = list[2],
				getType = (GetType)int.Parse(list[3]),
				num =int.Parse(list[4]),
				meterialName = list[5],
				backJewel = int.Parse(list[6])
			};
			return info;
		}
	}
	
	/// <summary>
	/// 参数
	/// </summary>
	public class SkinConfig : AbstractConfig
	{
		
		
		private Dictionary<int, List<SkinItemInfo>> _dic;
		
		[SerializeField]
		private List<SkinItemInfo> _list;
		
		private Dictionary<SkinType, List<SkinItemInfo>> _skinDicByType;
		
		public override void generalList()
		{
		}

		/// <summary>
		/// reset does not rebuild this dictionary, so initDict must run again after a reset for the
		/// getters to see the new rows.
		/// </summary>
		public override void initDict()
		{
			if (_dic == null)
			{
				_dic = new Dictionary<int, List<SkinItemInfo>>();
			}
			else
				_dic.Clear();
			foreach (SkinItemInfo item in _list)
			{
				if (!_dic.ContainsKey(item.skinType))
				{
					_dic[item.skinType] = new List<SkinItemInfo>();
				}
				_dic[item.skinType].Add(item);
			}
			//每个类型都按索引排序
			foreach (List<SkinItemInfo> group in _dic.Values)
			{
				group.Sort((a, b) =>
				{
					return a.index.CompareTo(b.index);
				});
			}
		}

		public override void reset(List<List<string>> data)
		{
			if (_list == null) {
				_list = new List<SkinItemInfo>();
			} else
			{
				_list.Clear();
			}
			foreach (List<string> i in data) {
				_list.Add(SkinItemInfo.Parse(i));
				
			}
		}

		public SkinItemInfo GetSkinInfo(SkinIndex index) {
			if (_dic == null) {
				initDict();
			}
			// This is a position, not an index value: in a bucket whose sorted indexes are 1, 2
			// and 3, index.index 2 returns element [1]. An unknown type throws
			// KeyNotFoundException.
			return _dic[index.type][index.index-1];
		}
		/// <summary>
		/// 返回 一组皮肤的 list
		/// </summary>
		/// <returns>The skin group info.</returns>
		/// <param name="type">Type.</param>
		public List<SkinItemInfo> GetSkinGroupInfo(int type)
		{
			if (_dic == null)
			{
				initDict();
			}
			return _dic[type];
		}
		
		/// <summary>
		/// 返回皮肤的种类
		/// </summary>
		/// <returns>The type number.</returns>
		public int ReturnTypeNum()
		{
			if (this._dic == null)
			{
				this.initDict();
			}
			return this._dic.Count;
		}

        /// <summary>
        /// Returns the live dictionary, so changes that callers make affect later lookups.
        /// </summary>
        public Dictionary<int, List<SkinItemInfo>> GetDic()
        {
            if (_dic == null)
            {
                initDict();
            }
            return _dic;
        }

    }
}
