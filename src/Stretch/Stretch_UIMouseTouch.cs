using UnityEngine;

namespace Stretch
{
    //挂在全屏的触摸区域上
    public class Stretch_UIMouseTouch : MonoBehaviour
    {
        /// <summary>
        /// True while the touch is held.
        /// </summary>
        public static bool Istouch;

        void Update()
        {
            Istouch = Input.GetMouseButton(0);
        }
    }
}
