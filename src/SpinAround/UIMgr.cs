using System.Collections.Generic;
using UnityEngine;
using SpinAround;

namespace SpinAround
{
    /// <summary>
    /// 界面管理: dlgs holds one dialog per UIDlgId, in the enum's order.
    /// </summary>
    public class UIMgr : MonoBehaviour
    {
        public static UIMgr Instance;

        public List<GameObject> dlgs;

        private void Awake()
        {
            Instance = this;
        }

        public void ShowDlg(UIDlgId id)
        {
            dlgs[(int)id].SetActive(true);
        }

        /// <summary>
        /// 结算弹窗的下一关按钮: the playing window is shown afresh so that LevelProgress reads the new level.
        /// </summary>
        public void OnNextBtn()
        {
            dlgs[(int)UIDlgId.ResultDlg].SetActive(false);
            PlayingWindow.Instance.gameObject.SetActive(false);
            PlayingWindow.Instance.gameObject.SetActive(true);
            SceneControl.Instance.EnterNextLevel();
        }
    }
}
