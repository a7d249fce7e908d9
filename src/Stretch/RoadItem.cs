/*
 * One road node. InitData copies a RoadItemInfo, passes the node index to its safe and perfect
 * triggers and starts the node-animator state for its move axis. Other methods swap in perfect
 * materials, switch on effect objects by result tier and spawn a level-up effect at effectPos.
 */
using UnityEngine;

namespace Stretch
{
    public class RoadItem : MonoBehaviour
    {
        public Transform Right;
        public Transform Left;

        [Header("标准位置")]
        public Transform standardPos;
        [Header("相同方向位置")]
        public Transform sameDriPos;
        [Header("安全触发器")]
        public SafeTrigger safetrigger;
        [Header("完美触发器")]
        public perfectTrigger perfectTrigger;
        [Header("模型动画控制器")]
        public Animator animator;
        [Header("整个Node节点动画控制器")]
        public Animator nodeAnimator;
        [Header("模型上半部meshRenderer")]
        public MeshRenderer nodeModeTop;
        [Header("模型下半部meshRenderer")]
        public MeshRenderer nodeModeDown;
        [Header("完美材质上半部")]
        public Material prefectMaterialTop;
        [Header("完美材质下半部")]
        public Material prefectMaterialDown;

        public int index;
        public Direction dir;
        public float spacing;
        public bool isAxisMove;
        public MoveAxis axis;
        [Header("特效位置")]
        public Transform effectPos;
        [Header("安全特效")]
        public GameObject safeEffect;
        [Header("完美特效")]
        public GameObject pefectEffect;
        [Header("连续完美特效")]
        public GameObject comboPefectEffect;

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void InitData(RoadItemInfo info)
        {
            this.index = info.index;
            this.dir = info.dirType;
            this.spacing = info.spacing;
            // Both triggers need the index because they report it when the bridge end touches
            // them.
            this.safetrigger.InitData(info.index);
            this.perfectTrigger.InitData(info.index);
            axis = info.MoveAxis;
            // Stays empty for any MoveAxis other than the three cases below.
            string animStr = string.Empty;
            switch (axis)
            {
                case MoveAxis.idle:
                    animStr = "NodeAxisIdle";
                    break;
                case MoveAxis.DirX:
                    animStr = "NodeAxosXmove";
                    break;
                case MoveAxis.DirZ:
                    animStr = "NodeAxisZMove";
                    break;
            }

            nodeAnimator.Play(animStr);
        }
        public void StopNodeAnimator()
        {
            // Fades back to the idle state over 0.2 s to stop axis movement.
            nodeAnimator.CrossFade("NodeAxisIdle",0.2f);
        }
        public void PlayNodeAnimation()
        {
                // Plays the model animator's NodeMove state; nodeAnimator's axis state is not
                // changed here.
                animator.Play("NodeMove");
        }

        //完美材质
        public void PerfectTriggerMaterial(PerfectInfo info,CarState state)
        {
            //使用材质球替换
            nodeModeTop.material = info.nodeModeTop;
            // Assigning through .material gives this renderer its own material; only the materials
            // in info are used.
            nodeModeDown.material = info.nodeModeDown;
        }
        //完美特效处理
        public void PerfectEffectByState(EffectType et)
        {
            // Tiers add up: perfect also enables the safe effect, and comboPerfect enables all
            // three.
            switch (et)
            {
                 case EffectType.safe :
                    safeEffect.gameObject.SetActive(true);
                    break;
                 case EffectType.perfect:
                    pefectEffect.gameObject.SetActive(true);
                    safeEffect.gameObject.SetActive(true);
                    break;
                 case EffectType.comboPerfect://组合技
                    comboPefectEffect.gameObject.SetActive(true);
                    pefectEffect.gameObject.SetActive(true);
                    safeEffect.gameObject.SetActive(true);
                    break;
            } 
        }
        public void LevelUpFunction(GameObject Passeffect)
        {
            GameObject go = Instantiate(Passeffect);
            // SetParent keeps the world position, so the next line snaps the effect onto
            // effectPos.
            go.transform.SetParent(effectPos);
            go.transform.localPosition = Vector3.zero;
        }
    }
}
