using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 窗口管理
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        public static UIManager Instance;

        /// <summary>
        /// 窗口, in the order of UIWindowID
        /// </summary>
        [Header("窗口")]
        public GameObject[] windows;

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Shows that window and hides the others.
        /// </summary>
        public void ChangeWindow(UIWindowID id)
        {
            for (int i = 0; i < windows.Length; i++)
            {
                windows[i].SetActive(i == (int)id);
            }
        }
    }
}
