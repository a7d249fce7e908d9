/*
 * Collects a coin once when a Player-layer collider enters: plays a sound, adds one gold and one
 * coin, shows a coin popup at this point and hides the model.
 */
using UnityEngine;

namespace Stretch
{
    public class CoinTrigger : MonoBehaviour
    {
        public GameObject mode;

        private bool isTrigger;

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        private void OnTriggerEnter(Collider other)
        {
            if (isTrigger)
                return;
            if (other.gameObject.layer == Layer.Player)
            {
                SoundSys.Instance.PlaySound(SoundType.eatCoin,0.1f,1f);
                // Set before the rewards so later entries return at the check above; nothing in
                // this class clears it.
                isTrigger = true;
                GoldMgr.Instance.AddGold(1);
                Player.Instance.AddCoinTrigger(1);
                ShowCombosMgr.Instance.ShowCoinUI(1, RoadMgr.Instance.GetUIPoint(transform));
                mode.SetActive(false);
            }
        }
    }
}
