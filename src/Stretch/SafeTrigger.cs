using UnityEngine;

namespace Stretch
{
    //Node的安全区触发器
    public class SafeTrigger : MonoBehaviour
    {
        public bool isTrigger;

        public int index;

        public void InitData(int i)
        {
            index = i;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (isTrigger)
                return;
            // The bridge end entering the safe area reports Safe for this node's index, once.
            if (other.gameObject.layer == Layer.BridgeEnd) // 桥的触发器
            {
                isTrigger = true;
                RoadMgr.Instance.ReSetCarState(CarState.Safe, index);
            }
        }
    }
}
