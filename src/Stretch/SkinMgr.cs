using UnityEngine;

namespace Stretch
{
    //当前皮肤, 保存在PlayerPrefs
    public class SkinMgr
    {
        private static SkinMgr _instance;

        private readonly string Key_CurSkinIndex = "Stretch_Key_CurSkinIndex";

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
        /// Index into SkinSys.skinBodies. 0 until a skin is chosen.
        /// </summary>
        public int CurSkinIndex
        {
            get
            {
                return PlayerPrefs.GetInt(Key_CurSkinIndex, 0);
            }
            set
            {
                PlayerPrefs.SetInt(Key_CurSkinIndex, value);
            }
        }
    }
}
