using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 钻石管理: the count is kept in PlayerPrefs.
    /// </summary>
    public class JewelMgr
    {
        private static string Key_Jewel = "HelixJump_KeyJewel";

        private static JewelMgr _instance;

        public static JewelMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new JewelMgr();
                }
                return _instance;
            }
        }

        private int jewel;

        /// <summary>
        /// 钻石数
        /// </summary>
        public int Jewel
        {
            get
            {
                return jewel;
            }
        }

        /// <summary>
        /// 读取保存的钻石数
        /// </summary>
        public void Init()
        {
            jewel = PlayerPrefs.GetInt(Key_Jewel);
        }

        public void AddJewel(int num)
        {
            jewel += num;
            PlayerPrefs.SetInt(Key_Jewel, jewel);
        }

        /// <summary>
        /// Takes num jewels and answers true, or takes nothing and answers false when there are too few.
        /// </summary>
        public bool SpendJewel(int num)
        {
            if (jewel < num)
            {
                return false;
            }
            AddJewel(-num);
            return true;
        }
    }
}
