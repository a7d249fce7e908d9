namespace SpinAround
{
    /// <summary>
    /// 层
    /// </summary>
    public static class Layer
    {
        //玩家所在的层
        public const int Player = 8;
    }
}
