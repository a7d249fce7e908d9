using System.Collections.Generic;
using UnityEngine;
using SpinAround;
namespace SpinAround
{
    /// <summary>
    /// Obstacle rows keyed by id. A stage takes the ids from its startObId up to its endObId.
    /// </summary>
    public class obstacleConfig : AbstractConfig
    {
        /// <summary>
        /// 障碍物list
        /// </summary>
        [SerializeField]
        private List<ObstacleInfo> _list;

        private Dictionary<int, ObstacleInfo> _dic;

        public override void reset(List<List<string>> data)
        {
            if (_list == null)
            {
                _list = new List<ObstacleInfo>();
            }
            else
                _list.Clear();
            foreach (List<string> i in data)
            {
                _list.Add(ObstacleInfo.Parse(i));
            }
        }

        public override void generalList()
        {
        }

        public override void initDict()
        {
            if (_dic == null)
            {
                _dic = new Dictionary<int, ObstacleInfo>();
            }
            else
                _dic.Clear();
            foreach (ObstacleInfo item in _list)
            {
                _dic[item.id] = item;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException when the table has no row with this id.
        /// </summary>
        public ObstacleInfo GetObstacleInfo(int id)
        {
            if (_dic == null)
            {
                initDict();
            }
            return _dic[id];
        }
    }
}
