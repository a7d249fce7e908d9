/*
 * Handles the player hitting a barrier piece. The first hit by a collider tagged "player" either
 * kills the player or, once extraAddScore has reached 2, smashes the whole layer. Smashing stops
 * the camera follow and recolours every grandchild of this object's grandparent. It then runs the
 * collision effect on each of them, resets extraAddScore to -1 and adds velocity. Finally it sets
 * isPassSoundPlay, so GroundTrigger skips its pass sound once.
 */
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 
    /// 障碍物碰撞触发器
    /// 
    /// </summary>
    public class BarrierTrigger : MonoBehaviour
    {
        private Transform trans;
        private bool isTriggerEnter;

        private void Start()
        {
            trans = transform.parent.parent;
        }
        void Update()
        {

        }

        private void OnCollisionEnter(Collision collisionInfo)
        {
            // isTriggerEnter is never reset, so each barrier reacts to the player only once.
            if (isTriggerEnter)
            {
                return;
            }
            if (collisionInfo.collider.tag == "player")
            {
                isTriggerEnter = true;
                // extraAddScore counts layers passed since the last bounce, starting from -1, so
                // it reaches 2 after three passes in a row.
                if (PlayerControl.Instance.extraAddScore < 2)
                {
                    PlayerControl.Instance.Die();
                    SoundManager.Instance.PlaySound(SoundType.Die);
                }
                else
                {
                    //粉碎效果

                    PlayerControl.Instance.state = PlayerState.Idle;
                    PlayerControl.Instance.isFollowPlayer = false;

                    CameraControl.instance.ChangeParent(PlayerControl.Instance.isFollowPlayer);
                    // Every piece of the layer is recoloured before any of them gets the collision
                    // effect.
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
                    PlayerControl.Instance.extraAddScore = -1;
                    PlayerControl.Instance.AddVelocity();
                    PlayerControl.Instance.isPassSoundPlay = true;
                }


            }

        }
    }
}
