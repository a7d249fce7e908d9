/*
 * Ball movement state: normal running or sprinting.
 */
namespace SpiralRush
{
	//小球状态
	public enum PlayerState
	{
		Run,
		Sprint
	}
}
