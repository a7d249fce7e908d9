using System;
using UnityEngine;
using SpinAround;

namespace SpinAround
{
    /// <summary>
    /// 小球: runs forward along z at the stage's speed while the game is playing.
    /// </summary>
    public class Player : MonoBehaviour
    {
        public static Player Instance;

        public Transform mTrans;
        //关卡速度 由RoadMgr设置
        public float speed;
        //进入下一关
        public event Action nextLevelEvent;
        //过关后停在原地
        private bool isPause = false;
        //起点
        private Vector3 orgPos;

        private void Awake()
        {
            Instance = this;
            mTrans = transform;
            orgPos = mTrans.position;
        }

        void Update()
        {
            if (!SceneControl.Instance.isPlaying || isPause)
            {
                return;
            }
            mTrans.position += Vector3.forward * speed * Time.deltaTime;
        }

        public void Pause()
        {
            isPause = true;
        }

        //撞到障碍物 本局结束
        public void Die()
        {
            SceneControl.Instance.isPlaying = false;
        }

        /// <summary>
        /// 回到起点 进入下一关
        /// </summary>
        public void NextLevel()
        {
            isPause = false;
            mTrans.position = orgPos;
            if (nextLevelEvent != null)
            {
                nextLevelEvent();
            }
        }
    }
}
