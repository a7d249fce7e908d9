using UnityEngine;
using UnityEngine.UI;

namespace Stretch
{
    //飘字
    public class ShowCombosMgr : MonoBehaviour
    {
        public static ShowCombosMgr Instance;

        [Header("金币飘字")]
        public Text coinText;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Shows "+num" at the screen point of the coin that was eaten.
        /// </summary>
        public void ShowCoinUI(int num, Vector3 point)
        {
            coinText.text = "+" + num;
            coinText.transform.position = point;
            coinText.gameObject.SetActive(true);
        }
    }
}
