namespace SpinAround
{
    /// <summary>
    /// 障碍物类型: read from the obstacle tables as a number.
    /// </summary>
    public enum ObstacleType
    {
    }
}
