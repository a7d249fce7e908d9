using UnityEngine;

namespace Stretch
{
    public class CarMode : MonoBehaviour
    {
        public Animation car;

        public GameObject shadow;

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        //游戏失败的动画
        public void Die()
        {
            // Die and ReStart undo each other. "Die" and "Idle" must exist as clips on the
            // Animation.
            car.Play("Die");
            shadow.SetActive(false);
        }

        public void ReStart()
        {
            car.Play("Idle");
            shadow.SetActive(true);
        }
    }
}
