using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

namespace SpinAround
{
    /// <summary>
    /// Deserialize has to run before GetMaterial, because the lookup is not built lazily here.
    /// Launch calls it during loading.
    /// </summary>
    public class SkinMaterialListConfig : ScriptableObject
    {
        [Header("材质球资源")]
        public List<Material> listSkinMaterial;

        private Dictionary<string, Material> _dicSkin;

        //它是由另外一个数据文件导入的 必须反序列化这个资源
        public void Deserialize()
        {
            _dicSkin = new Dictionary<string, Material>();
            if (listSkinMaterial == null) return;
            // Null materials are skipped. If two materials share a name, the later one wins.
            foreach (Material skin in this.listSkinMaterial)
            {
                if (!skin) continue;
                _dicSkin[skin.name] = skin;
            }
        }

        /// <summary>
        /// A name that is not found logs an error and returns null.
        /// </summary>
        public Material GetMaterial(string name){
            Material skin = null;
            this._dicSkin.TryGetValue(name, out skin);
            if (!skin){
                Debugger.LogError("Cannot find image with name " + name);
                return null;
            }
            return skin;
            
        }
        
    }
}
