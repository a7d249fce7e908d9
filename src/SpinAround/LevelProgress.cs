/*
 * Shows the previous and next level numbers and fills a bar with the player's z position divided
 * by the current stage's length. It refreshes the labels on enable and subscribes ReSet to the
 * player's nextLevelEvent, then removes it on disable. Finish shows curImage and ReSet hides it,
 * both through its alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using SpinAround;
namespace SpinAround
{
    public class LevelProgress : MonoBehaviour
    {
        [Header("前一关")]
        public Text beforeLevel;
        [Header("当前关")]
        public Text currentLevel;
        [Header("进度条")]
        public Image sliderImage;

        public Image curImage;

        private float totalLength;
        // Use this for initialization
        void Start()
        {
           
        }

        //进度条 更新
        void Update()
        {
            // Example: a z position of 50 on a stage of length 200 fills a quarter of the bar.
            sliderImage.fillAmount = Player.Instance.mTrans.position.z / totalLength;
        }
        private void OnEnable()
        {
            this.Refresh();
            Player.Instance.nextLevelEvent += this.ReSet;
        }
        private void OnDisable()
        {
            Player.Instance.nextLevelEvent -= this.ReSet;
        }

        private void ReSet(){
            curImage.color = new Color(1, 1, 1, 0);
        }
        private void Refresh() {
            beforeLevel.text = SceneControl.Instance.CurLevel.ToString();
            currentLevel.text = (SceneControl.Instance.CurLevel + 1).ToString();
            // Looks the stage up through GetCurRoadIndex, so levels past the road count use the
            // length of the wrapped stage.
            this.totalLength = RoadMgr.Instance.stageConfig.GetStageInfo(RoadMgr.Instance.GetCurRoadIndex()).length;

        }

        public void Finish(){
            curImage.color = new Color(1, 1, 1, 1);
        }


    }
}
