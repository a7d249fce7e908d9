using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 场景配色
    /// </summary>
    public class SceneMatrialSetting : MonoBehaviour
    {
        /// <summary>
        /// 当前配色索引key
        /// </summary>
        public static string Key_MaterialCount = "HelixJump_KeyMaterialCount";

        public static SceneMatrialSetting Instance;

        [Header("配色")]
        public SceneMaterialInfo[] sm;

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Steps to the next colour set, back to the first after the last, stores it and returns it.
        /// </summary>
        public int SceneMaterialSet()
        {
            int count = PlayerPrefs.GetInt(Key_MaterialCount) + 1;
            if (count >= sm.Length)
            {
                count = 0;
            }
            PlayerPrefs.SetInt(Key_MaterialCount, count);
            return count;
        }
    }
}
