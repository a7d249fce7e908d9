using UnityEngine;

namespace SpiralRush
{
	public class CameraControl : MonoBehaviour
	{
		public static CameraControl instance;
		private Transform startParent;

		void Awake()
		{
			instance = this;
			startParent = transform.parent;
		}

		//跟随小球: the camera rides on the ball as its child, keeping its place in the world
		public void ChangeParent(bool isFollow)
		{
			transform.SetParent(isFollow ? PlayerControl.Instance.transform : startParent, true);
		}
	}
}
