/*
 * Keeps two integer settings in Unity PlayerPrefs behind a lazily created singleton; each property
 * reads or writes its key directly, so no value is held in memory.
 */
using UnityEngine;
using LitJson;

namespace SpiralRush
{
    public class ConstantMgr
    {
		static string Key_FirstEnterGame = "SpiralRush_KeyFirstEnterGame";
		static string Key_LevelCustoms = "SpiralRush_KeyLevelCustoms";
		public static string Key_PlayGameTimes = "SpiralRush_KeyPlayGameTimes";
		public static string Key_FirstRevive = "SpiralRush_KeyFirstRevive";
		public static string Key_FreeJewelShow="SpiralRush_KeyFreeJewelShow";
		private static ConstantMgr _instance;
		public static ConstantMgr Instance {
			get {
				if (_instance == null) {
					_instance = new ConstantMgr ();
				}
				return _instance;
			}
		}
		/// <summary>
		/// Writes 0 for the first-game value and 1 for the level value, each saved to PlayerPrefs
		/// at once.
		/// </summary>
		private void Init(){
			FirstGame = 0;
			LevelCustoms = 1;
		}

		public int FirstGame 
		{
			get{ 
				// PlayerPrefs.GetInt returns 0 when this key was never written.
				return PlayerPrefs.GetInt (Key_FirstEnterGame);
			}
			set{ 
				PlayerPrefs.SetInt (Key_FirstEnterGame, value);
			}
		}

		public int LevelCustoms 
		{
			get {
				return PlayerPrefs.GetInt (Key_LevelCustoms);
			}
				set {
					PlayerPrefs.SetInt (Key_LevelCustoms, value);
				}
		}
    }
}
