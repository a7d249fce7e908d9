using System.Collections.Generic;
using UnityEngine;

namespace Stretch
{
    public class NodeGroup : MonoBehaviour
    {
        public List<RoadItemInfo> roadItemInfos;

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public List<RoadItem> ReturnRoadItems()
        {
            RoadItem[] ri = transform.GetComponentsInChildren<RoadItem>(true);
            List<RoadItem> returnItems = new List<RoadItem>(ri);
            for (int i = 0; i < ri.Length; i++)
            {
                // Children are paired with infos by position in hierarchy order, inactive children
                // included. roadItemInfos needs at least as many entries as there are children.
                ri[i].InitData(roadItemInfos[i]);
            }

            return returnItems;
        }
    }
}
