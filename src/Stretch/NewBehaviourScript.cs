using UnityEngine;

namespace Stretch
{
    public class NewBehaviourScript : MonoBehaviour
    {
        private float speed;
        public float a;
        private float scale;

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Growth runs while the button is held but skips the press frame. It uses the same
            // accelerating formula as Bridge.
            if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
            {
                speed += a * Time.deltaTime;
                scale += speed * Time.deltaTime;
                transform.localScale = new Vector3(scale, 1, 1);
            }
        }
    }
}
