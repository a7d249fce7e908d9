namespace Stretch
{
    //音效类型, 也是SoundSys.clips的索引
    public enum SoundType
    {
        stretch,
        eatCoin
    }
}
