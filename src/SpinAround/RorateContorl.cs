/*
 * Starts the game on the first click. While playing, it rotates targetCy about its Z axis by
 * horizontal mouse movement for as long as the button is held.
 */
using UnityEngine;
using SpinAround;
namespace SpinAround
{
	//鼠标滑动相关 量化处理
    public class RorateContorl : MonoBehaviour
    {
        public GameObject targetCy;
        

        public float rotateSpeed = 1;

        void Start()
        {

        }

        void Update()
        {
            if (!SceneControl.Instance.isPlaying)
            {
                //点击开始游戏
                if (Input.GetMouseButtonDown(0)) SceneControl.Instance.StartPlayerGame();
                return;
            }

            // The frame of the press itself is skipped. Example: deltaTime 0.02, rotateSpeed 100
            // and Mouse X 2 rotate by -4 degrees.
            if (Input.GetMouseButton(0)&& !Input.GetMouseButtonDown(0))
            {
                //转动
                targetCy.transform.Rotate(0, 0, Time.deltaTime * -rotateSpeed * Input.GetAxis("Mouse X"));

            }
        }
    }
}
