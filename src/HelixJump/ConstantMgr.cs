/*
 * Holds PlayerPrefs key names and exposes two integer settings through a lazily created shared
 * instance. The properties keep no copy of their own: each get reads PlayerPrefs and each set
 * writes it, so all instances see the same stored values.
 */
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 常量管理器
    /// </summary>
    public class ConstantMgr
    {
        /// <summary>
        /// 第一次进入游戏
        /// </summary>
        private static string Key_FirstEnterGame = "HelixJump_KeyFirstEnterGame";
        /// <summary>
        /// 关卡自定义
        /// </summary>
        private static string Key_LevelCustoms = "HelixJump_KeyLevelCustoms";

        /// <summary>
        /// 玩游戏的次数key
        /// </summary>
        public static string Key_PlayGameTimes = "HelixJump_KeyPlayGameTimes";

        /// <summary>
        /// 第一次复活
        /// </summary>
        public static string Key_FirstRevive = "HelixJump_KeyFirstRevive";

        public static string Key_FreeJewelShow = "HelixJump_KeyFreeJewelShow";


        private static ConstantMgr _instance;
        public ConstantMgr() { }

        /// <summary>
        /// The instance is created on first access; the public constructor still allows separate
        /// instances, and they read and write the same PlayerPrefs entries.
        /// </summary>
        public static ConstantMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ConstantMgr();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Both assignments go through the setters below, so they write to PlayerPrefs at once.
        /// </summary>
        private void Init()
        {
            FirstGame = 0;

            LevelCustoms = 1;
        }

        public int FirstGame
        {
            get
            {
                // PlayerPrefs.GetInt returns 0 when the key has never been set, so a fresh install
                // reads 0.
                return PlayerPrefs.GetInt(Key_FirstEnterGame);
            }

            set
            {
                // Unity keeps this write in memory until PlayerPrefs.Save or a normal application
                // quit.
                PlayerPrefs.SetInt(Key_FirstEnterGame, value);
            }
        }

        public int LevelCustoms
        {
            get
            {
                // This also reads 0 until a value is stored, not the 1 that Init writes.
                return PlayerPrefs.GetInt(Key_LevelCustoms);
            }

            set
            {
                PlayerPrefs.SetInt(Key_LevelCustoms, value);
            }
        }
    }

}
