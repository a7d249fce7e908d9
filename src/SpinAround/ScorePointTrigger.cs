using UnityEngine;
using SpinAround;

namespace SpinAround
{
    /// <summary>
    /// 分数点: each point scores 1, plus the combo count when the point before it was passed too.
    /// </summary>
    public class ScorePointTrigger : MonoBehaviour
    {
        public StructScorePoint _struct = new StructScorePoint();

        private void OnTriggerEnter(Collider other)
        {
            if (_struct.isTrigger) return;
            //player层
            if (other.gameObject.layer == Layer.Player)
            {
                _struct.isTrigger = true;
                int num;
                RoadMgr.Instance.CheckComboState(_struct.index, out num);
                SceneControl.Instance.AddScore(1 + num);
            }
        }
    }
}
