/*
 * Jewel count lives only in PlayerPrefs; each read and write of Jewel goes straight to the saved
 * value, 0 when none.
 */
using UnityEngine;

namespace SpiralRush
{
	public class JewelMgr
	{
		static string Key_Jewel = "SpiralRush_KeyJewel";
		private static JewelMgr _instance;
		public static JewelMgr Instance {
			get {
				if (_instance == null) {
					_instance = new JewelMgr ();
				}
				return _instance;
			}
		}

		//宝石数量
		public int Jewel
		{
			get { return PlayerPrefs.GetInt (Key_Jewel); }
			set { PlayerPrefs.SetInt (Key_Jewel, value); }
		}

		//宝石不足时返回false, 不扣除
		public bool SpendJewel(int num)
		{
			// An equal count passes; a refusal saves nothing.
			if (Jewel < num) return false;
			Jewel -= num;
			return true;
		}
	}
}
