using System.Collections.Generic;
using UnityEngine;

namespace Stretch
{
    /// <summary>
    /// Maps each node type to its row. Rows are parsed by reset, and the lookup is built lazily
    /// on first use.
    /// </summary>
    public class NodeTypeConfig : ScriptableObject
    {
        [SerializeField]
        private List<NodeTypeInfo> _list;

        private Dictionary<int, NodeTypeInfo> _dic;

        public void reset(List<List<string>> data)
        {
            _list = new List<NodeTypeInfo>();
            foreach (List<string> i in data)
            {
                _list.Add(NodeTypeInfo.Parse(i));
            }
            _dic = null;
        }

        private void initDict()
        {
            _dic = new Dictionary<int, NodeTypeInfo>();
            foreach (NodeTypeInfo item in _list)
            {
                _dic[item.type] = item;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException when the table has no row for this type.
        /// </summary>
        public NodeTypeInfo GetTypeInfo(int type)
        {
            if (_dic == null)
            {
                initDict();
            }
            return _dic[type];
        }
    }
}
