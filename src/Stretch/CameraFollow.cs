/*
 * Moves the camera and shakes it, through a static Instance that is set in Awake.
 * moveCameraAnimation raises the camera by half of a given length at MoveSpeed and records the
 * result in _curPos. VibrateCamera switches on a shake that UpdateCameraVibration applies every
 * frame by jittering the camera's viewport rect until a timer runs out. The optional callback
 * fires after a fixed 0.8 s delay, whatever the shake duration is. Pressing K triggers a test
 * shake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stretch
{
    public class CameraFollow : MonoBehaviour
    {
        public static CameraFollow Instance;

        public Camera camera;

        [Header("移动速度")] public float MoveSpeed = 1.0f;
        [Header("起始位置")] 
        public Transform startTrans;
        [Header("相机震动基准数值")] public float BaseVibrateAmplitude = 0.01f;

        private Vector3 _previousPos;
        private Vector3 _curPos;
        /// <summary>
        /// Multiplies BaseVibrateAmplitude; each VibrateCamera call overwrites it.
        /// </summary>
        private float CurrentVibrateCoeff = 1.0f;

        private float VibrationTimer = 0;
        private bool IsVibrating = false;
        private Action EndCameraVibrationEvent;

        void Awake()
        {
            Instance = this;
        }
        void Start()
        {
            Init();
        }

        void Init()
        {
            _previousPos = transform.position;
            _curPos = _previousPos;
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.K))
                VibrateCamera(3f, 0.2f);
            UpdateCameraVibration();
        }

        public void ReSetPlayerPos()
        {
            transform.localPosition = startTrans.localPosition;
            transform.localRotation = startTrans.localRotation;
        }

        /// <summary>
        /// 镜头移动
        /// </summary>
        public IEnumerator moveCameraAnimation(float slength)
        {
            Vector3 targetPos = transform.position;
            // The rise is half the given length; for example, slength 20 with MoveSpeed 5 gives 10
            // units over 2 seconds.
            targetPos.y += slength / 2; 
            Vector3 startPos = transform.position;
            Vector3 endPos = targetPos;
            // A zero slength gives a zero period, so the loop is skipped and only _curPos is
            // updated.
            float movePeriod = (endPos - startPos).magnitude / MoveSpeed;
            float moveTimer = 0;
            while (moveTimer < movePeriod)
            {
                moveTimer += Time.deltaTime;
                moveTimer = Mathf.Min(moveTimer, movePeriod);
                transform.position = Vector3.Lerp(
                    startPos,
                    endPos,
                    moveTimer / movePeriod
                );
                yield return null;
            }
            _curPos = targetPos;
        }
        /// <summary>
        /// 获取摄像机的角度
        /// </summary>
        public float GetCameraAnglesY()
        {
            // Example: a local Y of 30 gives 330, and a local Y of 0 gives 360, not 0.
            return 360 - transform.localEulerAngles.y;
        }
        
        private void UpdateCameraVibration()
        {
            if (!IsVibrating) 
                return;
            var vibrateAmplitude = BaseVibrateAmplitude * CurrentVibrateCoeff;
            // Offsets fall in plus or minus half the amplitude; the default 0.01 times coefficient
            // 3 gives up to plus or minus 0.015 of the viewport.
            var offsetX = (UnityEngine.Random.value - 0.5f) * vibrateAmplitude;
            var offsetY = (UnityEngine.Random.value - 0.5f) * vibrateAmplitude;
            camera.rect = new Rect(offsetX, offsetY, 1, 1);
            VibrationTimer -= Time.deltaTime;
            if (VibrationTimer <= 0)
                EndCameraVibration();
        }
        
        private void EndCameraVibration()
        {
            IsVibrating = false;
            VibrationTimer = 0;
            // Puts the viewport back to full screen so no shake offset remains.
            camera.rect = new Rect(0, 0, 1, 1);
        }
        /// <summary>
        /// 震动
        /// </summary>
        public void VibrateCamera(float VibrateCoeff, float VibrateSeconds, Action cb = null)
        {
            // Calling again during a shake restarts the timer with the new values, and each call
            // starts its own callback coroutine.
            IsVibrating = true;
            CurrentVibrateCoeff = VibrateCoeff;
            VibrationTimer = VibrateSeconds;
            StartCoroutine(DelayedCallback(cb));
        }

        IEnumerator DelayedCallback(Action cb)
        {
            // This delay is independent of VibrateSeconds, so the callback can run before or after
            // the shake ends.
            yield return new WaitForSeconds(0.8f);
            cb?.Invoke();
        }
    }
}
