/*
 * Spins its object about the local X axis by speed degrees every frame.
 */
using UnityEngine;
namespace HelixJump
{
    public class FanRotate : MonoBehaviour
    {
        public float speed = 10f;
        void Start()
        {

        }
        void Update()
        {
            transform.Rotate(Vector3.right * speed);
        }
    }
}
