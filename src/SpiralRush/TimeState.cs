namespace SpiralRush
{
	/// <summary>
	/// 签到时间判断: what changed since the last sign-in.
	/// </summary>
	public enum TimeState
	{
		None,
		TheSameMonth,
		TheSameDay
	}
}
