using UnityEngine;
using SpinAround;
namespace SpinAround
{
    /// <summary>
    ///  障碍物旋转
    /// </summary>
    [System.Serializable]
     public class ObstacleItem:MonoBehaviour {
        /// <summary>
        /// 挂载分数点触发器
        /// </summary>
        [Header("Point")]
        public ScorePointTrigger sPoint;
        /// <summary>
        /// 旋转速率
        /// </summary>
        public float rotateSpeed;
        /// <summary>
        /// 是否旋转
        /// </summary>
        public bool isRotate;

		// Use this for initialization
		void Start () {

		}

        // Update is called once per frame
        void Update() {
            if (!isRotate) {
                return;
            }
            // The obstacle turns rotateSpeed degrees per second around its local Z axis, and a
            // negative speed reverses the direction.
            transform.Rotate(new Vector3(0, 0, rotateSpeed * Time.deltaTime));
        }

    }   
}
