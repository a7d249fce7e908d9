/*
 * Applies a ball skin: an index pair is mapped to skin info, whose material name is then looked up
 * in the material list and placed on the player body.
 */
using UnityEngine;

using LitJson;
using SpinAround;

namespace SpiralRush 
{
	public class SkinIndex 
	{
		public int type;
		public int index;

		public SkinIndex(int t,int i)
		{
			type = t;
			index = i;
		}
	}

	public class SkinSys : MonoBehaviour 
	{
		public SkinMaterialListConfig skinMaterialListConfig;

		[Header("小球Body")]
		public MeshRenderer playerBody;

		public static SkinSys Instance;

		private SkinMaterialListConfig _skinMaterialList;
		private SkinConfig _skinConfig;
		void Awake () 
		{
			Instance = this;
			// Both configs come from StartGame.Instance, so it has to be set before this Awake
			// runs.
			_skinMaterialList = StartGame.Instance._skinMaterialListConfig;
			_skinConfig = StartGame.Instance._skinConfig;
		}

		void Start () 
		{
		}
		void Update () 
		{
		}

		public void SetSkinMaterial(SkinIndex index)
		{
			playerBody.material = _skinMaterialList.GetMaterial(_skinConfig.GetSkinInfo(index).meterialName);
		}
	}
}
