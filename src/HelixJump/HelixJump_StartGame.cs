/*
 * Sets up the game each time this object is enabled. It first records first-launch state, then
 * spreads data loading and scene activation over several frames. Once the start screen and the
 * ball are both active, a click hides the start screen and initialises the pillar and the player.
 * Disabling hides the same objects again, so a later enable repeats the whole sequence. Awake
 * stores this component in the static Instance so other scripts can read its config assets.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;

namespace HelixJump {
/// <summary>
/// 游戏管理
/// </summary>
public class HelixJump_StartGame : MonoBehaviour {

	[SerializeField] GameObject startObj;  //开始背景
	[SerializeField] GameObject mainWindow; //游戏窗口
    [SerializeField] GameObject qiuObj; //小球
	[SerializeField] GameObject skyCamera;  //摄像机
    [Header("皮肤info")]
    public HelixJump_SkinConfig _skinConfig = null;//皮肤配置表
    [Header("皮肤Icon")]
    public HelixJump_SkinImageConfig _skinImageConfig = null;//皮肤图标配置表
    [Header("皮肤材质")]
    public HelixJump_SkinMaterialListConfig _skinMaterialListConfig = null;//皮肤材质配置表

    public static bool isCurrentFirstTime=true;
	public static bool isFirstEnterGame;
	public static HelixJump_StartGame Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        FirstIntoGame();
		StartCoroutine (LoadingData());
    }

	IEnumerator LoadingData()
	{
		// Each yield return null waits one frame. The configs and skin status are loaded before
		// any visible object is turned on, and the ball is turned on last.
		yield return null;
		JewelMgr.Instance.Init();
		yield return null;
		_skinImageConfig.Deserialize();
		yield return null;
		SkinMgr.Instance.LoadSkinStatus();
		yield return null;
		_skinMaterialListConfig.Deserialize();


		yield return null;
		startObj.SetActive(true);

		yield return null;
		mainWindow.SetActive(true);

		yield return null;
		skyCamera.SetActive (true);

		yield return null;
		qiuObj.SetActive(true);
	}

    private void Update()
    {
		// A tap on the start screen begins play: the tower is built for the current level and the
		// ball is set on it.
		if (startObj.activeSelf && qiuObj.activeSelf && Input.GetMouseButtonDown(0))
		{
			startObj.SetActive(false);
			CenterPillar.Instance.Init();
			PlayerControl.Instance.Init();
		}
    }

    private void FirstIntoGame()
    {
		// The free-jewel key is reset to 0 on every enable, not only on the first launch.
		PlayerPrefs.SetInt(ConstantMgr.Key_FreeJewelShow, 0);
        // A FirstGame of 0 takes the first-launch branch, which sets it to 1 and starts at level 1
        // with the counters at zero.
        if (ConstantMgr.Instance.FirstGame == 0)
        {
            Debug.LogError("第一次进入游戏..............");
            ConstantMgr.Instance.FirstGame = 1;
            ConstantMgr.Instance.LevelCustoms = 1;
            JewelMgr.Instance.AddJewel(0);
			PlayerPrefs.SetInt(SceneMatrialSetting.Key_MaterialCount, 0);
            PlayerPrefs.SetInt(ConstantMgr.Key_PlayGameTimes, 0);
            isFirstEnterGame = true;
        }
        else
        {
            //不是第一次进入游戏状态
            isFirstEnterGame = false;
        }
    }

    private void OnDisable()
    {
        startObj.SetActive(false);
        mainWindow.SetActive(false);
        qiuObj.SetActive(false);
		skyCamera.SetActive (false);
    }

}

}
