namespace Stretch
{
    //桥落下的位置: 安全区或完美区
    public enum CarState
    {
        Safe,
        perfect
    }
}
