/*
 * Applies skin materials to the ball's body renderer. Awake copies the material list and skin
 * config from HelixJump_StartGame.Instance, so that component's Awake must already have run.
 */
using UnityEngine;

namespace HelixJump {
/// <summary>
/// 皮肤系统
/// </summary>
public class SkinSys : MonoBehaviour {
    [Header("小球Body")]
    public MeshRenderer playerBody = null;
    public HelixJump_SkinMaterialListConfig skinMaterialListConfig = null;
    public static SkinSys Instance = null;

    private HelixJump_SkinMaterialListConfig _skinMaterialList = null;
    private HelixJump_SkinConfig _skinConfig = null;

    private void Awake() {
        Instance = this;
        _skinMaterialList = HelixJump_StartGame.Instance._skinMaterialListConfig;
        _skinConfig = HelixJump_StartGame.Instance._skinConfig;
    }

    void Start () {
	}
	
	void Update () {
	}

    /// <summary>
    /// 通过ID，设置皮肤
    /// </summary>
    /// <param name="index"></param>
    public void SetSkinMaterial(SkinIndex index) {
        // The skin info for the given index supplies a material name. The material list resolves
        // that name to the material given to the body.
        playerBody.material = _skinMaterialList.GetMaterial(_skinConfig.GetSkinInfo(index).meterialName);
    }
}

}
