using System;
using System.Collections;
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 小球控制: bounces through its Rigidbody, breaks the pieces it passes or smashes.
    /// </summary>
    public class PlayerControl : MonoBehaviour
    {
        public static PlayerControl Instance;

        [Header("弹起速度")]
        public float jumpSpeed = 6f;
        [Header("碎片飞散速度")]
        public float breakSpeed = 3f;
        [Header("碎片存在时间")]
        public float breakTime = 1f;
        [Header("落地溅射")]
        public GameObject splashParticle;
        [Header("冲刺粒子")]
        public GameObject sprintParticle;

        /// <summary>
        /// 连续穿过的层数, -1 after a landing
        /// </summary>
        [HideInInspector]
        public int extraAddScore = -1;
        /// <summary>
        /// 已穿过的层数, which is also the index of the layer under the ball
        /// </summary>
        [HideInInspector]
        public int barrierNum;
        [HideInInspector]
        public PlayerState state;
        [HideInInspector]
        public bool isFollowPlayer;
        [HideInInspector]
        public bool isPassSoundPlay;
        /// <summary>
        /// 开始或复活后还没穿过一层
        /// </summary>
        [HideInInspector]
        public bool isStartOrRevive = true;

        /// <summary>
        /// 小球颜色改变
        /// </summary>
        public event Action BottomColorChange;

        private Rigidbody rig;
        private MeshRenderer body;
        private Vector3 startPos;
        private Vector3 cameraOffset;
        private Color ballColor;

        private void Awake()
        {
            Instance = this;
            rig = GetComponent<Rigidbody>();
            body = GetComponent<MeshRenderer>();
            startPos = transform.position;
            cameraOffset = CameraControl.instance.transform.position - startPos;
        }

        private void Update()
        {
            if (state != PlayerState.Idle)
            {
                isStartOrRevive = false;
            }
            Color color = ParticleColorUpdate();
            if (color != ballColor)
            {
                ballColor = color;
                if (BottomColorChange != null)
                {
                    BottomColorChange();
                }
            }
        }

        /// <summary>
        /// 小球回到起点, wearing the skin in use; the camera goes back above it.
        /// </summary>
        public void Init()
        {
            transform.position = startPos;
            rig.velocity = Vector3.zero;
            rig.useGravity = true;
            state = PlayerState.Idle;
            extraAddScore = -1;
            barrierNum = 0;
            isFollowPlayer = false;
            isPassSoundPlay = false;
            isStartOrRevive = true;
            // The new level's bottom takes the ball's colour on the next frame.
            ballColor = Color.clear;
            SprintParticle(false);
            CameraControl.instance.ChangeParent(false);
            CameraControl.instance.transform.position = startPos + cameraOffset;
            CenterPillar.Instance.isRotate = true;
            SkinSys.Instance.SetSkinMaterial(SkinMgr.Instance.CurSkinIndex);
        }

        /// <summary>
        /// 死亡: the ball stops and the tower no longer turns until a revive.
        /// </summary>
        public void Die()
        {
            rig.velocity = Vector3.zero;
            rig.useGravity = false;
            state = PlayerState.Idle;
            SprintParticle(false);
            CenterPillar.Instance.isRotate = false;
        }

        /// <summary>
        /// 复活: a plain chassis replaces the layer under the ball, which falls again.
        /// </summary>
        public void Revive()
        {
            CenterPillar.Instance.OnRivive();
            rig.useGravity = true;
            isStartOrRevive = true;
            CenterPillar.Instance.isRotate = true;
        }

        /// <summary>
        /// 落地弹起, which also ends a sprint
        /// </summary>
        public void AddVelocity()
        {
            rig.velocity = Vector3.up * jumpSpeed;
            SprintParticle(false);
        }

        /// <summary>
        /// 碎片染成小球的颜色
        /// </summary>
        public void ChangeColor(GameObject piece)
        {
            piece.GetComponent<MeshRenderer>().material.color = ParticleColorUpdate();
        }

        /// <summary>
        /// 碎片脱离柱子, flies outward and up, and is destroyed after breakTime.
        /// </summary>
        public void CollisionEffect(GameObject piece)
        {
            piece.GetComponent<MeshCollider>().enabled = false;
            piece.transform.SetParent(null);
            piece.AddComponent<Rigidbody>().velocity = (piece.transform.rotation * Vector3.forward + Vector3.up) * breakSpeed;
            StartCoroutine(DestroyPiece(piece));
        }

        private IEnumerator DestroyPiece(GameObject piece)
        {
            yield return new WaitForSeconds(breakTime);
            Destroy(piece);
        }

        /// <summary>
        /// 落点溅射, in the ball's colour, turning with the chassis it landed on
        /// </summary>
        public void CreateParticleSystem(Transform trans)
        {
            GameObject splash = Instantiate(splashParticle);
            splash.transform.SetParent(trans);
            splash.transform.position = transform.position + Vector3.down * transform.localScale.y * 0.5f;
            splash.GetComponent<MeshRenderer>().material.color = ParticleColorUpdate();
        }

        public void SprintParticle(bool isSprint)
        {
            sprintParticle.SetActive(isSprint);
        }

        /// <summary>
        /// 小球的颜色
        /// </summary>
        public Color ParticleColorUpdate()
        {
            return body.material.color;
        }
    }
}
