/*
 * Parses obstacle type rows and looks them up by ObstacleType. reset fills the list from string
 * tables, and initDict, run lazily by GetTypeInfo, keys each row by its type, so of two rows with
 * the same type only the later one is kept.
 */
using System.Collections.Generic;
using UnityEngine;
using SpinAround;
namespace SpinAround
{
    public class obstacleTypeConfig : AbstractConfig
    {
        
        /// <summary>
        /// 障碍物类型list
        /// </summary>
        [SerializeField]
        private List<ObstacleTypeInfo> _list;
        /// <summary>
        /// //把障碍物的种类和关系保存在这
        /// </summary>
        private Dictionary<ObstacleType, ObstacleTypeInfo> _dic;


        public override void reset(List<List<string>> data)
        {
            if (_list == null)
            {
                _list = new List<ObstacleTypeInfo>();
            }
            else _list.Clear();
            foreach (List<string> i in data)
            {
                _list.Add(ObstacleTypeInfo.Parse(i));

            }
        }
        
        public override void generalList()
        {
        }

        /// <summary>
        /// The dictionary is built only while it is null, so rows loaded by a later reset are not
        /// seen until initDict runs again.
        /// </summary>
        public override void initDict()
        {
            if (_dic == null)
            {
                _dic = new Dictionary<ObstacleType, ObstacleTypeInfo>();
            }
            else
                _dic.Clear();
            foreach (ObstacleTypeInfo item in _list)
            {
                _dic[item.type]=item;
            }
        }


        public ObstacleTypeInfo GetTypeInfo(ObstacleType type)
        {
            if (_dic == null) {
                initDict();
            }
            // Unlike StageConfig, an unknown type throws KeyNotFoundException here.
            return _dic[type];
        }
    }
}
