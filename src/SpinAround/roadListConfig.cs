/*
 * Holds the road prefabs and finds them by name. Deserialize builds the name dictionary and skips
 * null entries, and both getters build it on first use. GetRoadPrefab returns a fresh instance of
 * the named prefab, and ReturnRoadClipNum reports how many distinct names are stored.
 */
using System.Collections.Generic;
using UnityEngine;
using SpinAround;

namespace SpinAround
{
    public class roadListConfig : ScriptableObject
    {
        /// <summary>
        /// 公路模块prefab
        /// </summary>
        public List<GameObject> listRoadPrefab;
        /// <summary>
        /// 关卡名字 对 prefab的索引
        /// </summary>
        public Dictionary<string, GameObject> dicNamePrefab;


        //它是由另外一个数据文件导入的 必须反序列化这个资源
        public void Deserialize()
        {
            dicNamePrefab = new Dictionary<string, GameObject>();
            if (listRoadPrefab == null) return;
            foreach (GameObject prefab in this.listRoadPrefab) {
                if (prefab != null)
                {
                    // Keyed by prefab name, so of two prefabs with the same name only the later
                    // one is kept, and the count drops by one.
                    dicNamePrefab[prefab.name] = prefab;
                }

            }
        }



        public GameObject GetRoadPrefab(string name) {
           
            if (this.dicNamePrefab == null)
            {
                this.Deserialize();
            }
            GameObject prefab = null;
            this.dicNamePrefab.TryGetValue(name, out prefab);
            if (!prefab)
            {
                Debugger.LogError("Cannot find Road Prefab with name " + name);
                return null;
            }
            // Each call creates a new scene instance rather than returning the prefab asset
            // itself.
            return GameObject.Instantiate(prefab);
        }


        public int ReturnRoadClipNum() {
          

            if (this.dicNamePrefab == null)
            {
                this.Deserialize();
            }
            return this.dicNamePrefab.Count;
        }



    }
}
