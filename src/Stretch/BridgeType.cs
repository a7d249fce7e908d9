/*
 * Side the bridge extends toward, taken from the next node's direction.
 */
namespace Stretch
{
    //桥伸出的方向
    public enum BridgeType
    {
        Right,
        Left
    }
}
