/*
 * Reports the bridge end to RoadMgr with this node's index: entering the trigger sets the car
 * state to perfect, and leaving sets it to Safe. Each direction fires once, guarded by its own
 * latch.
 */
using UnityEngine;

namespace Stretch
{
    public class perfectTrigger : MonoBehaviour
    {
        public bool isTrigger;

        public int index;

        /// <summary>
        /// Latch for the exit report, set on the first exit.
        /// </summary>
        public bool isExitTrigger;

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void InitData(int i)
        {
            // Index assigned by RoadItem.InitData and passed to ReSetCarState.
            index = i;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (isTrigger)
                return;
            if (other.gameObject.layer == Layer.BridgeEnd) // 桥的触发器
            {
                isTrigger = true;
                RoadMgr.Instance.ReSetCarState(CarState.perfect, index);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (isExitTrigger)
                return;
            if (other.gameObject.layer == Layer.BridgeEnd) // 桥的触发器
            {
                isExitTrigger = true;
                // An exit after a perfect entry downgrades the state to Safe.
                RoadMgr.Instance.ReSetCarState(CarState.Safe, index);
            }
        }

        public void ResetState()
        {
            // Clears only the enter latch; isExitTrigger stays as it was.
            isTrigger = false;
        }
    }
}
