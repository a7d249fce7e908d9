using UnityEngine;
using SpinAround;
using SpiralRush;

namespace SpinAround
{
    /// <summary>
    /// 皮肤管理: the skin in use is saved as its type and its 1-based index in that type.
    /// </summary>
    public class SkinMgr
    {
        private static SkinMgr _instance;

        public static SkinMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SkinMgr();
                }
                return _instance;
            }
        }

        private readonly string Key_SkinType = "SpinAround_Key_SkinType";

        private readonly string Key_SkinIndex = "SpinAround_Key_SkinIndex";

        //当前使用的皮肤
        public SkinItemInfo curSkin;
        //当前皮肤的图标
        public Sprite curIcon;

        //读取存档中的皮肤 图标需要先载入
        public void LoadSkinStatus()
        {
            SkinIndex index = new SkinIndex(PlayerPrefs.GetInt(Key_SkinType, 1), PlayerPrefs.GetInt(Key_SkinIndex, 1));
            curSkin = Launch.Instance._skinConfig.GetSkinInfo(index);
            curIcon = Launch.Instance._skinImageConfig.GetSkinIcon(curSkin.iconName);
        }
    }
}
