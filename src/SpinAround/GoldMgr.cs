/*
 * Keeps gold in memory and saves it to PlayerPrefs; Init must run first to load the saved amount,
 * or SpendGold checks against 0.
 */
using UnityEngine;

namespace SpinAround
{
    /// <summary>
    /// 金币 kept in PlayerPrefs
    /// </summary>
    public class GoldMgr
    {
        private static GoldMgr _instance;

        public static GoldMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GoldMgr();
                }
                return _instance;
            }
        }

        private readonly string Key_Gold = "SpinAround_Key_Gold";

        private int _gold;

        //读取存档中的金币
        public void Init()
        {
            _gold = PlayerPrefs.GetInt(Key_Gold, 0);
        }

        /// <summary>
        /// 花费金币: too little gold refuses and takes nothing.
        /// </summary>
        public bool SpendGold(int num)
        {
            // Equal gold is enough: with 5 gold, SpendGold(5) leaves 0 and returns true.
            if (_gold < num)
            {
                return false;
            }
            _gold -= num;
            // Saved at once, so the deduction survives a restart.
            PlayerPrefs.SetInt(Key_Gold, _gold);
            return true;
        }
    }
}
