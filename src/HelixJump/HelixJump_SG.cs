using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// Holds the skin config, sprite and material assets for access by other scripts.
    /// </summary>
    public class HelixJump_SG : MonoBehaviour
    {

        [SerializeField]
        private GameObject start;
        [SerializeField]
        private GameObject mainWin;
        [SerializeField]
        private GameObject skyCam;

        /// <summary>
        /// 皮肤Config
        /// </summary>
        [Header("皮肤Info")]
        public HelixJump_SkinConfig _hlSkinConfig;

        /// <summary>
        /// 皮肤Icon
        /// </summary>
        [Header("皮肤Icon")]
        public HelixJump_SkinImageConfig _hlSkinImageConfig;

        [Header("皮肤材质")]
        public HelixJump_SkinMaterialListConfig _hlSkinMaterialListConfig;


        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {


        }


    }
}
