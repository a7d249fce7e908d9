/*
 * Maps material assets to their names. Deserialize turns the inspector list into a name-keyed
 * dictionary, and GetMaterial looks a name up there, logging an error and returning null when
 * nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HelixJump
{
    public class HelixJump_SkinMaterialListConfig : ScriptableObject
    {
        /// <summary>
        /// 材质球资源
        /// </summary>
        [Header("材质球资源")]
        public List<Material> listSkinMaterial;

        /// <summary>
        /// 材质球资源
        /// </summary>
        private Dictionary<string, Material> _dicSkin;

        /// <summary>
        /// Must run before GetMaterial. Empty slots are skipped, and duplicate names keep the
        /// last material.
        /// </summary>
        public void Deserialize()
        {
            _dicSkin = new Dictionary<string, Material>();
            if (listSkinMaterial != null)
            {
                //资源
                foreach (Material item in listSkinMaterial)
                {
                    if (!item)
                    {
                        continue;
                    }
                    _dicSkin[item.name] = item;
                }
            }
        }


        public Material GetMaterial(string name)
        {
            Material obj = null;
            // On a miss TryGetValue leaves obj null, and a null name makes it throw
            // ArgumentNullException. A material destroyed after Deserialize also fails the Unity
            // null check below.
            _dicSkin.TryGetValue(name, out obj);

            if (!obj)
            {
                Debugger.LogError("Cannot find image with name " + name);
                return null;
            }
            return obj;
        }
    }
}
