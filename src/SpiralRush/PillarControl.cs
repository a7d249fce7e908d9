/*
 * Builds a vertical pillar of ground plates and rotates it when the mouse is dragged sideways.
 * Whenever the main camera goes below the pillar's origin, the pillar is rebuilt 200 units lower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpiralRush 
{
	public class PillarControl : MonoBehaviour 
	{
		public GameObject groundEmpty, groundStart;
		[Header("旋转速度")]
		public float RotateSpeed = 0.1f;
		[Header("柱子上底板个数")]
		[Range(6, 10)]
		public int groundNumber = 10;
		private Vector2 inputPosition;
		/// <summary>
		/// Pixels moved horizontally since the previous frame of the drag.
		/// </summary>
		private float offset = 0;

		private void OnEnable() 
		{
			CreateGround();
		}

		void Start () 
		{
			
		}
		void Update () 
		{
			RotatePillar();
			CameraDetection();
		}

		//相机检测到位子发生变化
		private void CameraDetection() 
		{
			if (Camera.main.transform.position.y < transform.position.y) 
			{
				for (int j = transform.childCount - 1; j >= 0; j--)
				{
					ChildDestroy(transform.GetChild(j).gameObject);
				}
				// Old children are destroyed first, then the pillar moves down 200 and a fresh set
				// of plates is created.
				transform.position -= Vector3.up * 200;
				CreateGround();
				for (int k = 0; k < transform.childCount; k++)
				{
					// Reset isEnter so the new plates can count passes again.
					transform.GetChild(k).GetComponent<GroundTrigger>().isEnter = false;
				}
			}
		}
		//旋转柱子
		private void RotatePillar() 
		{
			if (Input.GetMouseButtonDown(0)) 
			{
				inputPosition = Input.mousePosition;
				// Each press starts a coroutine that keeps running while the button is held.
				StartCoroutine(PillarRotate());
			}
		}
		private IEnumerator PillarRotate()
		{
			while (Input.GetMouseButton(0))
			{
				Vector2 mousePos = Input.mousePosition;
				offset = mousePos.x - inputPosition.x;
				inputPosition = Input.mousePosition;
				// Dragging 50 pixels at speed 0.1 turns the pillar 5 degrees about the down axis.
				transform.Rotate(Vector3.down * offset * RotateSpeed);
				yield return new WaitForSeconds(0);
			}
		}
		//摧毁子节点
		private void ChildDestroy(GameObject child)
		{
			GameObject.Destroy(child);
		}
		//生成底板
		private void CreateGround() 
		{
			for (int i = 0; i < groundNumber; i++)
			{
				GameObject obj;
				// When starting or reviving, the topmost plate (the last index) is the start
				// plate.
				if(PlayerControl.Instance.isStartOrRevive &&  i == groundNumber - 1)
				{
					obj = GameObject.Instantiate(groundStart);
				}
				else
				{
					obj = GameObject.Instantiate(groundEmpty);	
				}

				obj.transform.parent = transform;
				// Integer division sets the spacing: 10 plates are 10 apart, while 6 plates are 16
				// apart, spanning 80.
				obj.transform.localPosition = Vector3.up * i * (100 / groundNumber);
			}
		}
	}
}
