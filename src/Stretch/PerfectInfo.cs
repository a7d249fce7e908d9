/*
 * Top and lower materials a node takes on a perfect landing.
 */
using UnityEngine;

namespace Stretch
{
    //完美落点时Node换上的材质
    [System.Serializable]
    public class PerfectInfo
    {
        public Material nodeModeTop;
        public Material nodeModeDown;
    }
}
