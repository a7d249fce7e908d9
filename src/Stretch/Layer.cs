/*
 * Layer indices that triggers compare with a collider's gameObject.layer.
 */
namespace Stretch
{
    //物理层
    public static class Layer
    {
        public const int Player = 8;
        public const int BridgeEnd = 9;
    }
}
