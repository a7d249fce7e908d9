using System.Collections.Generic;
using System.Globalization;

namespace Stretch
{
    /// <summary>
    /// One row of the road's node table. The columns are node type, direction, spacing and move
    /// axis, in that order; the enums are written as numbers.
    /// </summary>
    [System.Serializable]
    public class NodeInfo
    {
        public int nodeType;
        public Direction dir;
        public float spacing; //离上一个Node的距离
        public MoveAxis moveAxis;

        public static NodeInfo Parse(List<string> list)
        {
            NodeInfo info = new NodeInfo()
            {
                nodeType = int.Parse(list[0]),
                dir = (Direction)int.Parse(list[1]),
                spacing = float.Parse(list[2], CultureInfo.InvariantCulture),
                moveAxis = (MoveAxis)int.Parse(list[3])
            };
            return info;
        }
    }
}
