/*
 * Scene singleton holding the current score, which AddScore raises by any given amount.
 */
using UnityEngine;

namespace SpiralRush
{
	public class ScoreMgr : MonoBehaviour
	{
		public static ScoreMgr Instance;
		//当前分数
		public int score;

		void Awake()
		{
			Instance = this;
		}

		public void AddScore(int add)
		{
			score += add;
		}
	}
}
