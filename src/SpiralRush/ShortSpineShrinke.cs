/*
 * Moves a spike up and down without end, reversing direction whenever local Y leaves the range
 * from -0.05 to 0.2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpiralRush 
{
	public class ShortSpineShrinke : MonoBehaviour 
	{
		public float speed;
		IEnumerator Start () 
		{
			while (true) 
			{
				if (transform.localPosition.y < -0.05f || transform.localPosition.y > 0.2f) 
					speed = -speed;
				transform.localPosition += Vector3.up * speed * Time.deltaTime;
				// The wait lasts about one frame's delta, so the step matches speed times elapsed
				// time.
				yield return new WaitForSeconds(Time.deltaTime);
			}
		}
		void Update () 
		{
		}
	}
}
