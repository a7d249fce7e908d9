namespace HelixJump
{
    /// <summary>
    /// 获取方式: read from the skin table as a number.
    /// </summary>
    public enum GetType
    {
    }
}
