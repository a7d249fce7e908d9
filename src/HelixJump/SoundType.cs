namespace HelixJump
{
    /// <summary>
    /// 音效类型, each played by the clip of the same name
    /// </summary>
    public enum SoundType
    {
        Pass,
        Pass_2,
        Pass_3,
        Pass_4,
        Strike,
        Die,
        EatJewel
    }
}
