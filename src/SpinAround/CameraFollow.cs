/*
 * Eases the camera after a target on the horizontal plane, keeping its own height and the offset
 * captured at start, only while play is active; it can also snap back to a reference pose.
 */
using UnityEngine;




namespace SpinAround
{
    public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public float speed = 5;
    Vector3 offsetPos;
    public Transform orgCameraTrans;
        public static CameraFollow Instance;

    private void Awake()
        {
            Instance = this;
        }

    // Use this for initialization
    void Start()
    {
        offsetPos = target.position - transform.position;
    }

    // Update is called once per frame
    void Update()
    {
            if (!SceneControl.Instance.isPlaying)
            {
                return;
            }
            Vector3 needPos = target.position - offsetPos;
        needPos.y = transform.position.y;
            // k is the share of the remaining gap covered this frame: speed 5 at 0.02 s gives 0.1,
            // and Lerp clamps values above 1.
            float k = speed * Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, needPos, k);
    }

        private void FixedUpdate()
        {

        }

        public void ReSetCameraTrans()
        {
            transform.localPosition = orgCameraTrans.localPosition;
            transform.localRotation = orgCameraTrans.localRotation;
        }
    }
}
