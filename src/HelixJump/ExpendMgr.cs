/*
 * Handles purchases paid in jewels: Buy asks JewelMgr to spend the price and passes whether that
 * spend succeeded straight to the caller's callback.
 */
using UnityEngine;
using System;

namespace HelixJump
{
    public class ExpendMgr
    {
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

        private static ExpendMgr _instance;

        public void Buy(int price, Action<bool> cb)
        {
            cb(JewelMgr.Instance.SpendJewel(price));
        }
    }
}
