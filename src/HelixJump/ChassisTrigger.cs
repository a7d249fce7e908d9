/*
 * Handles the player bouncing on a chassis piece. Every collision with a collider tagged "player"
 * spawns particles, plays the strike sound and adds velocity. Below an extraAddScore of 2 it stops
 * the player and the camera follow. Otherwise it smashes the whole layer as BarrierTrigger does,
 * without changing the player state. Either way extraAddScore goes back to -1.
 */
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 
    /// 底盘碰撞触发器
    /// 
    /// </summary>
    public class ChassisTrigger : MonoBehaviour
    {
        private Transform trans;

        void Start()
        {
            trans = transform.parent.parent;
        }
        void Update()
        {

        }

        private void OnCollisionEnter(Collision collisionInfo)
        {
            // There is no once-only flag here, so every bounce on the same piece runs this block
            // again.
            if (collisionInfo.collider.tag == "player")
            {
                PlayerControl.Instance.CreateParticleSystem(transform);
                SoundManager.Instance.PlaySound(SoundType.Strike);
                PlayerControl.Instance.AddVelocity();
                if (PlayerControl.Instance.extraAddScore < 2)
                {
                    PlayerControl.Instance.state = PlayerState.Idle;
                    PlayerControl.Instance.isFollowPlayer = false;
                    CameraControl.instance.ChangeParent(PlayerControl.Instance.isFollowPlayer);
                }
                else
                {
                    //粉碎效果
                    PlayerControl.Instance.isFollowPlayer = false;
                    CameraControl.instance.ChangeParent(PlayerControl.Instance.isFollowPlayer);
                    for (int i = trans.childCount - 1; i >= 0; i--)
                    {
                        for (int j = trans.GetChild(i).childCount - 1; j >= 0; j--)
                        {
                            PlayerControl.Instance.ChangeColor(trans.GetChild(i).GetChild(j).gameObject);
                        }
                    }

                    for (int i = trans.childCount - 1; i >= 0; i--)
                    {
                        for (int j = trans.GetChild(i).childCount - 1; j >= 0; j--)
                        {
                            PlayerControl.Instance.CollisionEffect(trans.GetChild(i).GetChild(j).gameObject);
                        }
                    }
                    // With the flag set, the smashed layer's GroundTrigger skips its pass sound
                    // and just clears the flag.
                    PlayerControl.Instance.isPassSoundPlay = true;
                }
                // After this reset the next layer passed raises extraAddScore to 0 and plays the
                // first pass sound.
                PlayerControl.Instance.extraAddScore = -1;
            }
        }

    }
}
