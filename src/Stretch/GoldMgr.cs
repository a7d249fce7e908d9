/*
 * Gold total kept only in PlayerPrefs: Gold reads the saved value, 0 when none, and AddGold saves
 * the new sum at once.
 */
using UnityEngine;

namespace Stretch
{
    //金币总数, 保存在PlayerPrefs
    public class GoldMgr
    {
        private static GoldMgr _instance;

        private readonly string Key_Gold = "Stretch_Key_Gold";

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

        public int Gold
        {
            get
            {
                return PlayerPrefs.GetInt(Key_Gold, 0);
            }
        }

        public void AddGold(int num)
        {
            // Reads the saved total and stores total plus num: 10 saved and AddGold(5) stores 15.
            PlayerPrefs.SetInt(Key_Gold, Gold + num);
        }
    }
}
