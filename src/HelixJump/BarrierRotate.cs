/*
 * Swings a barrier back and forth about its local Y axis, centred on the angle it had when
 * enabled. Each fixed step turns it 0.5 degrees, and the direction flips once the shortest angular
 * distance from that start exceeds the amplitude copied from CenterPillar.Instance.barrierRotate.
 */
using System.Collections;
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 
    /// 障碍物旋转
    /// 
    /// </summary>
    public class BarrierRotate : MonoBehaviour
    {
        //旋转幅度
        private float amplitude;
        private Vector3 startRotation;
        private float speed;

        private void OnEnable()
        {

            startRotation = transform.localEulerAngles;
            //获取旋转幅度
            amplitude = CenterPillar.Instance.barrierRotate;
            speed = 0.5f;
        }

        private IEnumerator Start()
        {
            while (true)
            {
                yield return new WaitForFixedUpdate();
                // With amplitude 30 the angle climbs to 30.5 past the start, flips, and then
                // swings between about -30.5 and +30.5; DeltaAngle keeps this correct across the
                // 0/360 wrap.
                if (Mathf.Abs(Mathf.DeltaAngle(startRotation.y, transform.localEulerAngles.y)) > amplitude)
                {
                    speed = -speed;
                }
                transform.localEulerAngles += Vector3.up * speed;
            }
        }

        private void Update()
        {

        }
    }
}
