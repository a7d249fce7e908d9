/*
 * Detects that the player ball has dropped below this ground plate, and then handles the pass
 * once. It plays a pass sound, switches off the plate's colliders, and adds to the counters and
 * score. It also turns on camera following, runs the collision effect on every piece, and sets run
 * or sprint state. The isEnter flag keeps the pass from counting twice and is reset by
 * PillarControl when the pillar is rebuilt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpiralRush 
{
	public class GroundTrigger : MonoBehaviour 
	{
		[System.NonSerialized]
		public bool isEnter;
		void Start () 
		{
		}
		void Update () 
		{
			// A pass needs the player to be at least 0.1 units below the plate.
			if (PlayerControl.Instance.transform.position.y + 0.1f <= transform.position.y) 
			{
				if (isEnter == true) return;
				isEnter = true;
		//第一个通过的计分拍子播放
				if (PlayerControl.Instance.isPassSoundPlay == false)
					SoundPlayControl();
				PlayerControl.Instance.isPassSoundPlay = false;

		//触碰到的圆盘范围内的所有球触发
				for (int i = transform.childCount - 1; i >= 0; i--)
				{
					for (int j = transform.GetChild(i).childCount - 1; j >= 0; j--)
					{
						transform.GetChild(i).GetChild(j).GetComponent<MeshCollider>().enabled = false;
					}
				}
		//修改通过圆盘个数加1，额外增加值加1
				PlayerControl.Instance.barrierNum++;
				PlayerControl.Instance.extraAddScore++;
		//激活状态的情况下每个圆盘通过加1关卡分数
				ScoreMgr.Instance.AddScore(ConstantMgr.Instance.LevelCustoms);
				// Per pass the score grows by the level value plus the streak: with LevelCustoms 1
				// and extraAddScore 3, that adds 4.
				ScoreMgr.Instance.AddScore(PlayerControl.Instance.extraAddScore);
		//设置相机跟随
				PlayerControl.Instance.isFollowPlayer = true;
				CameraControl.instance.ChangeParent(PlayerControl.Instance.isFollowPlayer);
		//触碰到的圆盘范围内的所有球链接
				for (int k = transform.childCount - 1; k >= 0; k--)
				{
					for (int x = transform.GetChild(k).childCount - 1; x >= 0; x--)
					{
						PlayerControl.Instance.CollisionEffect(transform.GetChild(k).GetChild(x).gameObject);
					}
				}
		//判断状态是否处于疾跑状态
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
		//计分播放声音
		private void SoundPlayControl() 
		{
			switch (PlayerControl.Instance.extraAddScore)
			{
				case -1: SoundManager.Instance.PlaySound(SoundType.Pass); break;
				case 0: SoundManager.Instance.PlaySound(SoundType.Pass_2); break;
				case 1: SoundManager.Instance.PlaySound(SoundType.Pass_3); break;
				case 2: SoundManager.Instance.PlaySound(SoundType.Pass_4); break;
				// Values above 2 still play Pass_4, but through a coroutine that resumes on a
				// later frame.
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
