/*
 * Registers the in-game window as a static instance so other code can reach its level progress
 * view.
 */
using UnityEngine;
using SpinAround;

namespace SpinAround
{
    /// <summary>
    /// 游戏中界面
    /// </summary>
    public class PlayingWindow : MonoBehaviour
    {
        public static PlayingWindow Instance;
        [Header("关卡进度")]
        public LevelProgress _levelProgress;

        private void Awake()
        {
            Instance = this;
        }
    }
}
