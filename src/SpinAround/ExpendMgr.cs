/*
 * Lazily created singleton that passes purchases to the gold manager and hands back whether the
 * spend succeeded.
 */
namespace SpinAround
{
    using System;



    /// <summary>
    /// 扩展模块
    /// </summary>
    public class ExpendMgr
    {
        private static ExpendMgr _instance;

        public static ExpendMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ExpendMgr();
                }
                return _instance;
            }
        }



        public void Buy(int price, Action<bool> cb)
        {
            // The callback runs synchronously with SpendGold's result.
            cb(GoldMgr.Instance.SpendGold(price));
        }
    }
}
