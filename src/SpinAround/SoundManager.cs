using UnityEngine;

namespace SpinAround
{
    /// <summary>
    /// 声音管理: the sound switch is saved in PlayerPrefs, 1 on and 0 off.
    /// </summary>
    public class SoundManager
    {
        private static SoundManager _instance;

        public static SoundManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SoundManager();
                }
                return _instance;
            }
        }

        private readonly string Key_Sound = "SpinAround_Key_Sound";

        //是否开启声音
        public bool isOpen = true;

        public void InitData()
        {
            isOpen = PlayerPrefs.GetInt(Key_Sound, 1) == 1;
        }
    }
}
