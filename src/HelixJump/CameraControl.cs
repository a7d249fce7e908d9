using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 摄像机控制: follows the ball down by becoming its child.
    /// </summary>
    public class CameraControl : MonoBehaviour
    {
        public static CameraControl instance;

        /// <summary>
        /// 摄像机正随小球下降
        /// </summary>
        [HideInInspector]
        public bool isHelixDown;

        private Transform startParent;

        private void Awake()
        {
            instance = this;
            startParent = transform.parent;
        }

        /// <summary>
        /// Following makes the camera a child of the ball; otherwise it goes back to its own parent
        /// and stays where it is.
        /// </summary>
        public void ChangeParent(bool isFollow)
        {
            isHelixDown = isFollow;
            transform.SetParent(isFollow ? PlayerControl.Instance.transform : startParent);
        }
    }
}
