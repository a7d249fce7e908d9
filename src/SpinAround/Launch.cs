/*
 * Runs the start-up loading as a coroutine and activates sceneStart only after it finishes.
 * LoadingData first records in a PlayerPrefs flag and in the static isFirstEnterGame whether this
 * is the first launch. It then initializes level data, gold, skin icons, skin status, skin
 * materials and sound in that order, yielding one frame between steps.
 */
using SpinAround;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace SpinAround
{
	public class Launch : MonoBehaviour
	{
		/// <summary>
		/// PlayerPrefs key of the first-launch flag.
		/// </summary>
		private readonly string Key_FirstEnterGame = "SpinAround_Key_FirstEnterGame";
		/// <summary>
		/// 该场景
		/// </summary>
		public GameObject sceneStart;

		[Header("皮肤info")]
		public SkinConfig _skinConfig;
		
		[Header("测试路段index")]
		public int index =0;
		//Asset载入这个skinimage 
		[Header("皮肤Icon")]
		public SkinImageConfig _skinImageConfig;
		[Header("皮肤材质")]
		public SkinMaterialListConfig _skinMaterialListConfig;
		/// <summary>
		/// 是否第一次进入游戏
		/// </summary>
		public static bool isFirstEnterGame = true;
		
		/// <summary>
		/// 是否开启测试路段
		/// </summary>
		[Header("是否开启测试路段")]
		public bool isOpen = false;
		public static Launch Instance;

		private void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// Because Start returns IEnumerator, Unity runs it as a coroutine, so sceneStart stays
		/// inactive until every loading step has run.
		/// </summary>
		private IEnumerator Start()
		{
			//将数据载入进来 所以数据系统要独立于各个运行表现 不然无法直接用数据导航
			
			yield return StartCoroutine(this.LoadingData());
			
			//初始化完成后进入启动场景 开启资源记载（最后进行）
			sceneStart.SetActive(true);

		}
		/// <summary>
		/// example:加载数据
		/// </summary>
		/// <returns>The data.</returns>
		private IEnumerator LoadingData()
		{
			// A missing key reads as 0, so the first run sees 0 and stores 1, and every later run
			// reads 1.
			if (PlayerPrefs.GetInt(Key_FirstEnterGame, 0) == 0)
			{
				PlayerPrefs.SetInt(Key_FirstEnterGame, 1);
				isFirstEnterGame = true;
			}
			else
			{
				isFirstEnterGame = false;
			}

			yield return null;

			// Passes the inspector's index and isOpen values on to SceneControl's level data.
			SceneControl.Instance.LoadingData(index,isOpen);
			yield return null;
			
			GoldMgr.Instance.Init();
			yield return null;
			_skinImageConfig.Deserialize();
			yield return null;

			SkinMgr.Instance.LoadSkinStatus();
			yield return null;
			_skinMaterialListConfig.Deserialize();
			yield return null;
			SoundManager.Instance.InitData();
		}


		// Update is called once per frame
		void Update()
		{

		}
	}
}
