/*
 * Axis a node moves along, read from the node table as a number.
 */
namespace Stretch
{
    //Node的移动轴
    public enum MoveAxis
    {
        idle,
        DirX,
        DirZ
    }
}
