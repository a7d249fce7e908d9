using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 皮肤管理: which skin is in use, kept in PlayerPrefs.
    /// </summary>
    public class SkinMgr
    {
        private static string Key_SkinType = "HelixJump_KeySkinType";
        private static string Key_SkinIndex = "HelixJump_KeySkinIndex";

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

        /// <summary>
        /// 正在使用的皮肤
        /// </summary>
        public SkinIndex CurSkinIndex { get; private set; }

        /// <summary>
        /// Loads the skin in use; the first skin of the first type until one is chosen.
        /// </summary>
        public void LoadSkinStatus()
        {
            CurSkinIndex = new SkinIndex(PlayerPrefs.GetInt(Key_SkinType, 1), PlayerPrefs.GetInt(Key_SkinIndex, 1));
        }
    }
}
