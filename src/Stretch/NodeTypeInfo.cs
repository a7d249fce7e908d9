using System.Collections.Generic;

namespace Stretch
{
    /// <summary>
    /// One row of the node type table. The columns are type and prefab name, in that order.
    /// </summary>
    [System.Serializable]
    public class NodeTypeInfo
    {
        public int type;
        public string prefabName;

        public static NodeTypeInfo Parse(List<string> list)
        {
            NodeTypeInfo info = new NodeTypeInfo()
            {
                type = int.Parse(list[0]),
                prefabName = list[1]
            };
            return info;
        }
    }
}
