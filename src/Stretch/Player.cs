/*
 * Controls the player's car through a static Instance set in Awake. Start sets the global gravity
 * and caches the CarBody's Animation and CarMode, which Die, Revive and the turn methods use.
 * ReSetSkinInit must refresh those caches when CarBody is swapped. moveCarAnimation moves the car
 * along carMoveCurve and calls a rotation callback shortly before arrival. InitData applies the
 * current skin on Start and whenever SceneControl raises onStartGame. Pause and ReturnStart switch
 * SceneControl.isPlaying, the flag other scripts check before acting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stretch
{
    public class Player : MonoBehaviour
    {
        [HideInInspector]
        public static Player Instance;

        [Header("移动速度")]
        public float MoveSpeed = 1.0f;
        [Header("重力加速度")]
        public float Gravity = 19.8f;
        [Header("移动时曲线")]    
        public AnimationCurve carMoveCurve;
        [Header("初始化位置")] 
        public Transform startTrans;
        [Header("车子Body")]public GameObject CarBody;
        public float turnSpeed = 30f;

        private Rigidbody rigidBody;

        private Animation anim;
        private CarMode _carMode;
        private SkinSys _skinSys;

        private void Awake()
        {
            Instance = this;
            _skinSys = GetComponent<SkinSys>();
        }

        // Start is called before the first frame update
        void Start()
        {
            rigidBody = GetComponent<Rigidbody>();
            // Physics.gravity is scene-wide, so this sets gravity for every rigidbody; the default
            // gives (0, -19.8, 0).
            Physics.gravity = Vector3.down * Gravity;
            anim = CarBody.GetComponent<Animation>();
            _carMode = CarBody.GetComponent<CarMode>();

            InitData();
        }

        private void OnEnable()
        {
            // Needs SceneControl.Instance to exist when this component is enabled; OnDisable
            // removes the same handler.
            SceneControl.Instance.onStartGame += InitData;
        }

        private void OnDisable()
        {
            SceneControl.Instance.onStartGame -= InitData;
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// 车子移动
        /// </summary>
        public IEnumerator moveCarAnimation(Vector3 targetPos,Action carRotation)
        {
            bool isTrigger = false;
            Vector3 startPos = this.transform.position;
            Vector3 endPos = targetPos;
            // Example: 10 units at MoveSpeed 5 take 2 s; with zero distance the loop never runs
            // and carRotation is never called.
            float movePeriod = (endPos - startPos).magnitude / MoveSpeed;
            float moveTimer = 0;
            while (moveTimer < movePeriod)
            {
                moveTimer += Time.deltaTime;
                moveTimer = Mathf.Min(moveTimer, movePeriod);
                // The callback fires once, on the first frame with under 0.5 s left, or on the
                // first frame if the whole move is shorter.
                if ((movePeriod - moveTimer) < 0.5f&&!isTrigger)
                {
                    isTrigger = true;
                    carRotation?.Invoke();
                }
                    transform.position = Vector3.Lerp(
                    startPos,
                    endPos,
                    carMoveCurve.Evaluate(moveTimer / movePeriod)
                );
                yield return null;
            }
        }

        //游戏失败的动画
        public void Die()
        {
            _carMode.Die();
        }

        public void Revive(Vector3 pos)
        {
            _carMode.ReStart();
            rigidBody.velocity = Vector3.zero;
            // Stops motion and gravity before the teleport so the car stays at pos.
            rigidBody.useGravity = false;
            transform.position = pos;
        }

        //播放动画
        void CrossFadeAnimation(string animName)
        {
            anim.CrossFade(animName);
        }

        public void TurnLeft()
        {
            anim.Play("TurnLeft");
            // The idle clip is queued to start after the turn clip ends.
            anim.PlayQueued("LeftIdle");
        }

        public void TurnRight()
        {
            anim.Play("TurnRight");
            anim.PlayQueued("RightIdle");
        }

        public void ReSetPlayerPos()
        {
            transform.localPosition = startTrans.localPosition;
            transform.localRotation = startTrans.localRotation;
            anim.Play("RightIdle");
        }

        public void AddCoinTrigger(int coin)
        {
            SceneControl.Instance.AddCoin(coin);
        }

        public void InitData()
        {
           // Applies the skin index currently chosen in SkinMgr.
           _skinSys.SetSkinComponent(SkinMgr.Instance.CurSkinIndex);
        }

        public void ReSetSkinInit(GameObject go)
        {
            // Call this after swapping the body so anim and _carMode point at the new one.
            CarBody = go;
            anim = CarBody.GetComponent<Animation>();
            _carMode = CarBody.GetComponent<CarMode>();
        }

        public void Pause()
        {
            SceneControl.Instance.isPlaying = false;
        }

        public void ReturnStart()
        {
            StartCoroutine("TimeClickForStart");
        }

        IEnumerator TimeClickForStart()
        {
            // Resumes play after 0.1 s of scaled time.
            yield return new WaitForSeconds(0.1f);
            SceneControl.Instance.isPlaying = true;
        }
    }
}
