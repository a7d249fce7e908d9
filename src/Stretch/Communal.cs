namespace Stretch
{
    //公用状态
    public static class Communal
    {
        /// <summary>
        /// 免费尺子: while set, the ruler follows the bridge as it grows. The end of a stretch clears it.
        /// </summary>
        public static bool isFreeRuler;
    }
}
