using UnityEngine;

namespace Stretch
{
    //生成器: 在自己的位置生成一个物体(钻石)
    public class Spawner : MonoBehaviour
    {
        [Header("生成的物体")]
        public GameObject spawnPrefab;

        public void Spawner_Object()
        {
            GameObject go = Instantiate(spawnPrefab);
            go.transform.SetParent(transform, false);
        }
    }
}
