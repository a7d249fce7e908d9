using System.Collections.Generic;
using UnityEngine;
using SpinAround;

namespace SpinAround
{
    /// <summary>
    /// Obstacle prefabs are found by prefab name, the prefabName of the obstacle type table.
    /// </summary>
    public class obstacleListConfig : ScriptableObject
    {
        /// <summary>
        /// 障碍物prefab
        /// </summary>
        public List<GameObject> listObstaclePrefab;

        private Dictionary<string, GameObject> dicNamePrefab;

        private void Deserialize()
        {
            dicNamePrefab = new Dictionary<string, GameObject>();
            if (listObstaclePrefab == null) return;
            foreach (GameObject prefab in this.listObstaclePrefab)
            {
                if (prefab != null)
                {
                    dicNamePrefab[prefab.name] = prefab;
                }
            }
        }

        /// <summary>
        /// Returns a fresh instance that the caller places. An unknown name logs an error and
        /// returns null.
        /// </summary>
        public GameObject GetObstaclePrefab(string name)
        {
            if (this.dicNamePrefab == null)
            {
                this.Deserialize();
            }
            GameObject prefab = null;
            this.dicNamePrefab.TryGetValue(name, out prefab);
            if (!prefab)
            {
                Debugger.LogError("Cannot find Obstacle Prefab with name " + name);
                return null;
            }
            return GameObject.Instantiate(prefab);
        }
    }
}
