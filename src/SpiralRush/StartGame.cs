using UnityEngine;
using SpinAround;

namespace SpiralRush
{
	/// <summary>
	/// 游戏管理: sets the first-launch defaults, then switches the ball and the tower on.
	/// </summary>
	public class StartGame : MonoBehaviour
	{
		public GameObject qiuObj; //小球
		public GameObject pillarObj; //柱子
		[Header("皮肤info")]
		public SkinConfig _skinConfig = null;//皮肤配置表
		[Header("皮肤材质")]
		public SkinMaterialListConfig _skinMaterialListConfig = null;//皮肤材质配置表

		public static StartGame Instance;

		void Awake()
		{
			Instance = this;
		}

		void OnEnable()
		{
			FirstIntoGame();
			_skinMaterialListConfig.Deserialize();
			// The ball goes first: the tower reads PlayerControl.Instance when it builds its rings.
			qiuObj.SetActive(true);
			pillarObj.SetActive(true);
		}

		private void FirstIntoGame()
		{
			// FirstGame of 0 marks first launch.
			if (ConstantMgr.Instance.FirstGame == 0)
			{
				ConstantMgr.Instance.FirstGame = 1;
				ConstantMgr.Instance.LevelCustoms = 1;
			}
		}
	}
}
