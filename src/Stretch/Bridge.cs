/*
 * Grows a bridge while the player holds a touch, then hands control to RoadMgr when the touch is
 * released. On each playing frame with the touch held and isStretch set, Update speeds up a scale
 * value. It stretches the bridge model and its texture tiling, and the tape ruler when enabled,
 * and moves endGo to the tip. A release edge calls EndStretchBridge, which clears isStretch and
 * starts RoadMgr's animation queue. StartStretchBridge, run from Start, must first cache the
 * material and set isStretch. bridgeAnimation swings the bridge from -90 to 0 degrees, and Die
 * swings it from 0 to 90 degrees before running its callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stretch
{
    //这个脚本挂载在桥上
    public class Bridge : MonoBehaviour
    {
        public GameObject startGo;
        /// <summary>
        /// Moved to the bridge tip on every stretch frame: along local z for a Right bridge, along
        /// negative x for a Left one.
        /// </summary>
        public GameObject endGo;
        public GameObject bridgeMode;
        public GameObject bridge;
        public GameObject tapeTool;
        public BridgeType bridgeType = BridgeType.Right;
        public float rotateSpeed = 1f;

        private float speed;
        /// <summary>
        /// Acceleration: speed grows by a per second and scale grows by speed, so scale grows
        /// roughly as a times t squared over two.
        /// </summary>
        public float a;
        private float scale;

        public MeshRenderer bridgeMesh;
        private Material material;

        public bool isStretch;

        /// <summary>
        /// Tip distance from the last stretch frame, equal to scale times the mesh width.
        /// </summary>
        private float length;


        /// <summary>
        /// These flags detect touch edges, and fire_prev holds the previous frame's touch state.
        /// </summary>
        private bool fire;
        private bool fire_down;
        private bool fire_prev;
        private bool fire_up;
        /// <summary>
        /// Makes the stretch sound and the RoadMgr flag reset happen once per stretch;
        /// EndStretchBridge clears it.
        /// </summary>
        private bool startStretch;

        private void Start()
        {
            StartStretchBridge();
        }

        private void Update()
        {
            // While not playing, nothing below runs, and that includes release tracking.
            if (!SceneControl.Instance.isPlaying)
            {
                return;
            }

            if (Stretch_UIMouseTouch.Istouch && isStretch)
            {
                if (!startStretch)
                {
                    startStretch = true;
                    SoundSys.Instance.PlaySound(SoundType.stretch, 1f, 1f);
                    RoadMgr.Instance.isStretched = false;
                }

                // Example: with a = 2 at 60 fps held for one second, speed reaches about 2 and
                // scale about 1.
                speed += a * Time.deltaTime;
                scale += speed * Time.deltaTime;
                // width is the mesh's unscaled local x size, so scale*width is the tip distance in
                // the parent's units.
                Vector3 meshSize = bridgeMode.GetComponent<MeshFilter>().mesh.bounds.size;
                float width = meshSize.x;
                // Once the tip would reach 37 units, the frame returns here and the model, ruler
                // and tip keep their last values.
                if(scale*width>=37)
                {
                    return;
                }
                if (Communal.isFreeRuler)
                {
                    tapeTool.transform.localScale = new Vector3(scale, 1, 1);
                    // Tiling is set equal to scale so the texture repeats along the length instead
                    // of stretching.
                    tapeTool.GetComponent<MeshRenderer>().material.SetTextureScale("_MainTex", new Vector2(scale, 1));
                }

                bridgeMode.transform.localScale = new Vector3(scale, 1, 0.82f);

                if (bridgeType == BridgeType.Right)
                {
                    // Right bridges extend along +z and Left ones along -x, the same axes RoadClip
                    // uses to place nodes.
                    endGo.transform.localPosition = new Vector3(0, 0, scale * width);
                }
                else
                {
                    endGo.transform.localPosition = new Vector3(-scale * width, 0, 0);
                }

                length = Mathf.Abs(scale * width);
                StretchTilingX(scale);
            }

            fire_down = false;
            fire_up = false;
            fire = Stretch_UIMouseTouch.Istouch;
            // fire_up is true only on the frame the touch changes from held to released.
            if (fire && !fire_prev) fire_down = true;
            if (!fire && fire_prev) fire_up = true;
            fire_prev = fire;

            if (fire_up)
            {
                // A release after the stretch has ended is ignored, so EndStretchBridge runs once
                // per stretch.
                if (!isStretch)
                    return;
                EndStretchBridge(length);
            }
        }

        //开始伸桥
        public void StartStretchBridge()
        {
            // Must be set before Update reaches StretchTilingX, which writes to this material.
            material = bridgeMesh.materials[0];
            isStretch = true;
        }

        //停止伸桥
        public void EndStretchBridge(float l)
        {
            Communal.isFreeRuler = false;
            Debug.LogError("抬起手............");
            SoundSys.Instance.StopStretch();
            // Clearing isStretch stops growth; resetting startStretch lets the next stretch play
            // its sound again.
            isStretch = false;
            startStretch = false;
            // The queue runs as a coroutine on this Bridge, so it stops if this object is disabled
            // or destroyed.
            StartCoroutine(RoadMgr.Instance.StartAnimationQueue());
        }

        public IEnumerator bridgeAnimation()
        {
            float startAngle = -90;
            float endAngle = 0;
            // Duration in seconds is 90 / rotateSpeed; with rotateSpeed 180 that is 0.5 s, and
            // clamping the timer makes the last frame land on exactly 0.
            float movePeriod = (endAngle - startAngle) / rotateSpeed;
            float moveTimer = 0;
            while (moveTimer < movePeriod)
            {
                moveTimer += Time.deltaTime;
                moveTimer = Mathf.Min(moveTimer, movePeriod);
                if (bridgeType == BridgeType.Right)
                {
                    // Right bridges tilt about X and Left ones about Z, while the current world Y
                    // angle is kept.
                    bridge.transform.localRotation = Quaternion.Euler(new Vector3(
                        Mathf.Lerp(startAngle, endAngle, moveTimer / movePeriod), bridge.transform.eulerAngles.y, 0));
                }
                else
                {
                    bridge.transform.localRotation = Quaternion.Euler(new Vector3(0, bridge.transform.eulerAngles.y,
                        Mathf.Lerp(startAngle, endAngle, moveTimer / movePeriod)));
                }

                yield return null;
            }
        }

        void StretchTilingX(float scaleX)
        {
            material.SetTextureScale("_MainTex", new Vector2(scaleX, 1));
        }

        //失败的动画
        public IEnumerator Die(Action cb)
        {
            float startAngle = 0;
            float endAngle = 90;
            // A fixed 90 / 1000 = 0.09 s fall.
            float movePeriod = (endAngle - startAngle) / 1000;
            float moveTimer = 0;
            while (moveTimer < movePeriod)
            {
                moveTimer += Time.deltaTime;
                moveTimer = Mathf.Min(moveTimer, movePeriod);
                if (bridgeType == BridgeType.Right)
                {
                    bridge.transform.localRotation = Quaternion.Euler(new Vector3(
                        Mathf.Lerp(startAngle, endAngle, moveTimer / movePeriod), bridge.transform.eulerAngles.y, 0));
                }
                else
                {
                    bridge.transform.localRotation = Quaternion.Euler(new Vector3(0, bridge.transform.eulerAngles.y,
                        Mathf.Lerp(startAngle, endAngle, moveTimer / movePeriod)));
                }

                yield return null;
            }

            // Runs only after the loop, once the bridge has reached 90 degrees; a null callback is
            // allowed.
            cb?.Invoke();
        }
    }
}
