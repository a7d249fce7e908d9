/*
 * Builds one ring of falling-floor sectors each time the object is enabled. Eight copies of the
 * prefab are spread 45 degrees apart, and about half are hidden to leave gaps. Each visible sector
 * is tagged either as passable "chassis" or as a "barrier", then two checks adjust the ring.
 */
using UnityEngine;

namespace SpiralRush 
{
	public class GroundCreateSector : MonoBehaviour 
	{
		public GameObject sectorPrefabs;
		private bool isAllActive;
		private bool isWithoutChassis;
		
		private void OnEnable()
		{
			//生成扇叶跌落面
			for (int i = 0; i < 8; i++)
			{
				GameObject obj = GameObject.Instantiate(sectorPrefabs);
				obj.transform.parent = transform;
				obj.transform.localPosition = new Vector3(0, -0.5f, 0);
				// Each sector turns another 45 degrees around Y, so i = 0 to 7 covers the full
				// 360.
				obj.transform.localEulerAngles = Vector3.up * 45 * i;

				//随机扇叶激活状态
				// Roughly half the sectors are shown; hidden ones are gaps.
				if (Random.Range(0, 100) < 50) 
					obj.SetActive(true);
				else obj.SetActive(false);

				//随机扇叶可跌落区域
				if (obj.activeSelf) 
				{
					//绿色可通行
					if (Random.Range(0, 100) < 80) 
					{
						obj.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = Color.black;
						obj.transform.GetChild(0).tag = "chassis";
					}
					//红色不可通行
					else 
					{
						obj.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = Color.red;
						obj.transform.GetChild(0).tag = "barrier";
					}
				}
			}

			//当全部激活状态为true，取消随机个数激活
			for (int j = 0; j < transform.childCount; j++)
			{
				if (transform.GetChild(j).gameObject.activeSelf == false) 
				{
					isAllActive = false;
					return;
				}
				else isAllActive = true;
			}
			// When all sectors are active, one random sector is hidden so the ring has a gap.
			if (isAllActive == true)
				transform.GetChild(Random.Range(0, transform.childCount)).gameObject.SetActive(false);
			//如果出现所有子物体所处区域为危险区
			for (int k = 0; k < transform.childCount; k++)
			{
				if (transform.GetChild(k).gameObject.activeSelf == true)
				{
					if (transform.GetChild(k).GetChild(0).tag == "chassis")
					{
						isWithoutChassis = false;
						return;
					}
					else isWithoutChassis = true;
				}
			}
			if (isWithoutChassis == true) {
				// The repaint picks any child at random and does not check whether it is active.
				GameObject child = transform.GetChild(Random.Range(0, transform.childCount)).gameObject;
				child.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = Color.black;
				child.transform.GetChild(0).tag = "chassis";
			}
		}

		void Start()
		{
			
		}

		void Update () 
		{
			
		}
	}
}
