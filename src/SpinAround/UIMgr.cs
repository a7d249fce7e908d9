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
    }
}
