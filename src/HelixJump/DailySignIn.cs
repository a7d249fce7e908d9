using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// Empty component with no behaviour.
    /// </summary>
    public class DailySignIn : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
