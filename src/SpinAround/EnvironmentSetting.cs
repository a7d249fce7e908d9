/*
 * Picks one EnvSet entry and applies its fog color, obstacle color and skybox material, and moves
 * to the next entry when L is pressed. Awake chooses a random starting entry and stores it in
 * currentEnvIndex, and the public SetEnvironment then steps that index forward with wrap-around.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SpinAround;
namespace SpinAround
{
    //----------------下面的结构体用来配置关卡场景环境
    [System.Serializable]
    public class EnvSet
    {
        [Header("天空盒材质")]
        public Material skyMaterial;
        [Header("障碍物")]
        public Color obstacleColor;
        [Header("雾效")]
        public Color fogColor = Color.white;
    }
    /// <summary>
    /// 该类用来进行场景设置 未来有障碍物素材更替的话 也可以放在这里
    /// </summary>
    public class EnvironmentSetting : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so other scripts can reach it only after this object has woken.
        /// </summary>
        public static EnvironmentSetting Instance = null;
        public List<EnvSet> listEnvSet;

        [Header("障碍物材质球")]
        public Material obstacleMaterial;
        [Header("天空盒")]
        public Skybox skyBox;
        [NonSerialized]
        public int currentEnvIndex;

        private void Awake()
        {
            Instance = this;
            //让场景环境初始化一下 简单起见 随机初始化一个场景就好   
            int index = UnityEngine.Random.Range(0, listEnvSet.Count);
            // Random.Range with int bounds excludes the maximum, so the index runs from 0 to
            // Count-1, and listEnvSet must not be empty.
            currentEnvIndex = index;
            SetEnvironment(index);
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            //下面的代码是切换环境设置 变换场景环境
            if (Input.GetKeyDown(KeyCode.L))
            {
                SetEnvironment();
            }
        }
        /// <summary>
        /// 设置场景 传入环境索引
        /// </summary>
        /// <param name="iEnvIndex"></param>
        private void SetEnvironment(int iEnvIndex){
            RenderSettings.fogColor = listEnvSet[iEnvIndex].fogColor;
            // Writes the color into the shared material, so every renderer that uses
            // obstacleMaterial changes at once.
            obstacleMaterial.color = listEnvSet[iEnvIndex].obstacleColor;
            skyBox.material = listEnvSet[iEnvIndex].skyMaterial;
        }

        public void SetEnvironment(){
            int tmp = UnityEngine.Random.Range(0, listEnvSet.Count);
           
            // The counter keeps growing and the modulo is applied only at use: with 3 entries and
            // currentEnvIndex at 2, it becomes 3 and 3 % 3 selects entry 0.
            currentEnvIndex++;
            SetEnvironment(currentEnvIndex % listEnvSet.Count);
        }



    }
}
