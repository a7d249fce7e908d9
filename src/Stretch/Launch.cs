using UnityEngine;

namespace Stretch
{
    /// <summary>
    /// 启动: activates sceneStart, whose RoadMgr builds the road, then starts the game, so the car
    /// gets its skin through onStartGame.
    /// </summary>
    public class Launch : MonoBehaviour
    {
        /// <summary>
        /// 该场景
        /// </summary>
        public GameObject sceneStart;

        private void Start()
        {
            sceneStart.SetActive(true);
            SceneControl.Instance.StartPlayerGame();
        }
    }
}
