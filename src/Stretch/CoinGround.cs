using System.Collections.Generic;
using UnityEngine;

namespace Stretch
{
    public class CoinGround : MonoBehaviour
    {
        public List<Spawner> coinSpawners;
        
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void InitCoinSpawner()
        {
            // Range with ints excludes the maximum and starts at 1, so index 0 is never picked.
            // The list needs at least two entries.
            int index = UnityEngine.Random.Range(1, coinSpawners.Count);
            coinSpawners[index].Spawner_Object();
        }
    }
}
