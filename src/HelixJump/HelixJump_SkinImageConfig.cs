using System.Collections.Generic;
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// Asset holding skin sprites, looked up by sprite name after Deserialize has built the
    /// dictionary.
    /// </summary>
    public class HelixJump_SkinImageConfig : ScriptableObject
    {
        /// <summary>
        /// 图片资源
        /// </summary>
        [Header("图片资源")]
        public List<Sprite> listSkinImage;

        /// <summary>
        /// 图片资源
        /// </summary>
        public Dictionary<string, Sprite> _dicSkin;


        /// <summary>
        /// Must run before GetSkinIcon, which dereferences the dictionary. Empty slots are skipped,
        /// and a later sprite with the same name replaces an earlier one.
        /// </summary>
        public void Deserialize()
        {
            _dicSkin = new Dictionary<string, Sprite>();
            if (listSkinImage != null)
            {
                //资源
                foreach (Sprite item in listSkinImage)
                {
                    if (!item)
                    {
                        continue;
                    }
                    _dicSkin[item.name] = item;
                }
            }
        }


        /// <summary>
        /// Logs and returns null when the name is missing, so callers must handle null.
        /// </summary>
        public Sprite GetSkinIcon(string name)
        {
            Sprite obj = null;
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
