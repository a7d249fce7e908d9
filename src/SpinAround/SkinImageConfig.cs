using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

namespace SpinAround
{
    /// <summary>
    /// Deserialize has to run before GetSkinIcon, because the lookup is not built lazily here.
    /// Launch calls it during loading.
    /// </summary>
    public class SkinImageConfig : ScriptableObject
    {
        [Header("图片资源")]
        public List<Sprite> listSkinImage;

        public Dictionary<string, Sprite> _dicSkin;

        //它是由另外一个数据文件导入的 必须反序列化这个资源
        public void Deserialize()
        {
            _dicSkin = new Dictionary<string, Sprite>();
            if (listSkinImage == null) return;
            // Null sprites are skipped. If two sprites share a name, the later one wins.
            foreach (Sprite skin in this.listSkinImage)
            {
                if (!skin) continue;
                _dicSkin[skin.name] = skin;
            }
        }

        /// <summary>
        /// A name that is not found logs an error and returns null.
        /// </summary>
        public Sprite GetSkinIcon(string name) {
            Sprite skin = null;
            this._dicSkin.TryGetValue(name, out skin);
            if (!skin)
            {
                Debugger.LogError("Cannot find image with name " + name);
                return null;
            }
            return skin;
            
        }
        
    }
}
