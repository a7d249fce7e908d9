using UnityEngine;

namespace SpiralRush
{
	/// <summary>
	/// 小球: the counters the rings update as the ball passes them.
	/// </summary>
	public class PlayerControl : MonoBehaviour
	{
		public static PlayerControl Instance;
		[Header("疾跑粒子")]
		public GameObject sprintParticle;
		[HideInInspector] public int barrierNum; //通过圆盘个数
		[HideInInspector] public int extraAddScore; //连续通过的额外加分
		[HideInInspector] public bool isFollowPlayer;
		[HideInInspector] public bool isPassSoundPlay;
		[HideInInspector] public PlayerState state;
		// True while the tower is first built, so its top ring is the start platform.
		[HideInInspector] public bool isStartOrRevive = true;

		void Awake()
		{
			Instance = this;
		}

		void Start()
		{
			isStartOrRevive = false;
		}

		//碎片飞散: a shown piece leaves its ring, flies outward and is gone a second later; a gap stays a gap
		public void CollisionEffect(GameObject piece)
		{
			if (!piece.activeInHierarchy) return;
			piece.transform.SetParent(null, true);
			piece.AddComponent<Rigidbody>().velocity = piece.transform.forward * 5 + Vector3.up * 3;
			Destroy(piece, 1f);
		}

		public void SprintParticle(bool isPlay)
		{
			sprintParticle.SetActive(isPlay);
		}
	}
}
