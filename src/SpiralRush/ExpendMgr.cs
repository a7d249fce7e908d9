/*
 * Wraps a jewel purchase in a callback, passing the caller whatever JewelMgr's SpendJewel returns
 * for the price.
 */
using UnityEngine;

namespace SpiralRush
{
    public class ExpendMgr
    {
        private static ExpendMgr _instance;
        public static ExpendMgr Instance
        {
            get {
                if (_instance == null) {
                    _instance = new ExpendMgr();
                }
                return _instance;
            }
        }

        public void Buy(int price,System.Action<bool> cb)
        {
            // The callback runs before Buy returns.
            cb(JewelMgr.Instance.SpendJewel(price));
        }
    }
}
