/*
 * Builds a name-to-prefab lookup from the prefab list on first request, then returns a new
 * instance of the prefab asked for by name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Stretch
{
    /// <summary>
    /// Node prefabs are found by prefab name, and that name has to match NodeTypeInfo.prefabName.
    /// </summary>
    public class NodeListConfig : ScriptableObject
    {
        public List<GameObject> listNodePrefab;

        private Dictionary<string, GameObject> dicNamePrefab;

        public void Deserialize()
        {
            dicNamePrefab = new Dictionary<string, GameObject>();
            // A later prefab with the same name replaces an earlier one.
            foreach (GameObject prefab in listNodePrefab)
            {
                dicNamePrefab[prefab.name] = prefab;
            }
        }

        public GameObject GetNodePrefab(string name)
        {
            if (dicNamePrefab == null)
            {
                Deserialize();
            }
            GameObject prefab;
            // An unknown name logs an error and returns null, so callers must handle a missing
            // node.
            if (!dicNamePrefab.TryGetValue(name, out prefab))
            {
                Debugger.LogError("Cannot find Node Prefab with name " + name);
                return null;
            }
            return Instantiate(prefab);
        }
    }
}
