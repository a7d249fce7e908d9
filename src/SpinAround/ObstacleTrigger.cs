/*
 * Kills the player the first time a collider on the player layer enters this trigger, then
 * deactivates its own GameObject.
 */
using UnityEngine;
using SpinAround;

namespace SpinAround
{
    public class ObstacleTrigger : MonoBehaviour
    {
        //过了游戏就吃不到障碍了
        bool isTrigger = false;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnTriggerEnter(Collider other)
        {
            // One-shot: the flag is never cleared, so it stays set even if the object is
            // reactivated.
            if (isTrigger) return;
            //player层
            if (other.gameObject.layer == Layer.Player)
            {
                isTrigger = true;
                Player.Instance.Die();
                gameObject.SetActive(false);
            }
        }
    }
}
