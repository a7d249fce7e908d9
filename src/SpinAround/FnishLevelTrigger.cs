/*
 * Ends a level when a collider on the player layer enters this trigger. It advances the level
 * counter, pauses the player, shows the result dialog, fills the progress marker and spawns a
 * finish effect at the trigger.
 */
using UnityEngine;
using SpinAround;

namespace SpinAround
{
    public class FnishLevelTrigger : MonoBehaviour
    {

        //过了游戏就吃不到障碍了
        bool isTrigger = false;
        [Header("过关特效")]
        public GameObject finishEffect;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }


        private void OnTriggerEnter(Collider other)
        {
            // One-shot guard: the flag is never cleared, so every later entry does nothing.
            if (isTrigger) return;
            //player层
            if (other.gameObject.layer == Layer.Player)
            {
                isTrigger = true;
                SceneControl.Instance.AddCurLevel();
                Player.Instance.Pause();

                UIMgr.Instance.ShowDlg(UIDlgId.ResultDlg);
                PlayingWindow.Instance._levelProgress.Finish();
                GameObject fEffect = GameObject.Instantiate(finishEffect);
                // Parenting the effect and then zeroing localPosition places it at this trigger's
                // origin.
                fEffect.transform.SetParent(transform);
				fEffect.transform.localPosition = Vector3.zero;
            }
        }
    }
}
