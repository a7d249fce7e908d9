/*
 * Detects when the player drops below a layer and applies the pass. The first time the player is
 * 0.1 units under the layer, it plays a sound for the current extraAddScore and disables the
 * layer's colliders. It then advances barrierNum and extraAddScore and adds score with a floating
 * "+ N" label. It also turns camera follow back on, runs the collision effect on every piece and
 * sets the player to Run or Sprint. BarrierTrigger and ChassisTrigger test the raised
 * extraAddScore to choose between smashing and dying or stopping.
 */
using System.Collections;
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 底板的触发器
    /// </summary>
    public class GroundTrigger : MonoBehaviour
    {
        /// <summary>
        /// 触发器
        /// </summary>
        [System.NonSerialized]
        public bool isEnter;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // Example: a layer at y 5 triggers once the player is at 4.9 or lower.
            if (PlayerControl.Instance.transform.position.y + 0.1f <= transform.position.y)
            {
                if (isEnter)
                    return;
                isEnter = true;
                // A smash sets isPassSoundPlay just before this pass, so the pass is silent here;
                // the flag is cleared either way.
                if (PlayerControl.Instance.isPassSoundPlay == false)
                {
                    // Called before the increment below, so the sound is picked from the previous
                    // extraAddScore.
                    SoundPlayControl();
                }
                PlayerControl.Instance.isPassSoundPlay = false;
                for (int i = transform.childCount - 1; i >= 0; i--)
                {
                    for (int j = transform.GetChild(i).childCount - 1; j >= 0; j--)
                    {
                        // Assumes each grandchild has a MeshCollider; turned off, the passed
                        // layer's pieces no longer collide.
                        transform.GetChild(i).GetChild(j).GetComponent<MeshCollider>().enabled = false;
                    }
                }

                PlayerControl.Instance.barrierNum++;
                //加分
                PlayerControl.Instance.extraAddScore += 1;

                
                // Score is level number plus extraAddScore. At level 5, a first pass after a
                // bounce raises it from -1 to 0 and shows a white "+ 5"; the next pass without a
                // bounce gives 1 and a red "+ 6".
                ScoreMgr.Instance.AddScore(ConstantMgr.Instance.LevelCustoms);
                ScoreMgr.Instance.AddScore(PlayerControl.Instance.extraAddScore);
                string tx = "+ " + (PlayerControl.Instance.extraAddScore + ConstantMgr.Instance.LevelCustoms);
                Color slamColor = Color.white;
                if (PlayerControl.Instance.extraAddScore > 0)
                    slamColor = Color.red;
                CreateNumberEx.Instance.CreateNumberEffect(tx, slamColor, new Vector3(30, 10, 0), 80);
                PlayerControl.Instance.isFollowPlayer = true;
                CameraControl.instance.ChangeParent(PlayerControl.Instance.isFollowPlayer);
                for (int i = transform.childCount - 1; i >= 0; i--)
                {
                    for (int j = transform.GetChild(i).childCount - 1; j >= 0; j--)
                    {
                        PlayerControl.Instance.CollisionEffect(transform.GetChild(i).GetChild(j).gameObject);
                    }
                }
                // The third pass in a row brings extraAddScore to 2, the value at which
                // BarrierTrigger and ChassisTrigger smash the layer.
                if (PlayerControl.Instance.extraAddScore >= 2)
                {
                    PlayerControl.Instance.state = PlayerState.Sprint;
                    PlayerControl.Instance.SprintParticle(true);
                }
                else
                {
                    PlayerControl.Instance.state = PlayerState.Run;
                }

            }
        }

        private void SoundPlayControl()
        {
            // Values -1 through 2 select four pass sounds; higher values play Pass_4 after a
            // zero-second wait in a coroutine.
            switch (PlayerControl.Instance.extraAddScore)
            {
                case -1:
                    SoundManager.Instance.PlaySound(SoundType.Pass);
                    break;
                case 0:
                    SoundManager.Instance.PlaySound(SoundType.Pass_2);
                    break;
                case 1:
                    SoundManager.Instance.PlaySound(SoundType.Pass_3);
                    break;
                case 2:
                    SoundManager.Instance.PlaySound(SoundType.Pass_4);
                    break;
                default:
                    StartCoroutine(WaitTimeToPlay());
                    break;
            }
        }

        private IEnumerator WaitTimeToPlay()
        {
            yield return new WaitForSeconds(0);
            SoundManager.Instance.PlaySound(SoundType.Pass_4);
        }

        private void OnTriggerEnter(Collider colliderInfo)
        {

        }
    }
}
