/*
 * Sign-in time comparison result: no match, same month or same day.
 */
namespace HelixJump
{
    /// <summary>
    /// 签到时间状态
    /// </summary>
    public enum TimeState
    {
        None,
        TheSameMonth,
        TheSameDay
    }
}
