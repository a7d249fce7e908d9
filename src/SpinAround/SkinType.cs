namespace SpinAround
{
    /// <summary>
    /// 皮肤类型
    /// </summary>
    public enum SkinType
    {
    }
}
