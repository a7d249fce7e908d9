/*
 * Moves the object up and down in local space from a coroutine started in Start. It reverses
 * direction whenever its local y goes below -0.05 or above 0.25.
 */
using UnityEngine;
using System.Collections;

namespace HelixJump {

/// <summary>
/// 长度收缩
/// </summary>
public class ShortSpineShrinke : MonoBehaviour {

    public float speed;
	IEnumerator Start () {

        while (true)
        {
            if (transform.localPosition.y < -0.05f || transform.localPosition.y>0.25f)
            {
                speed = -speed;
                
            }
            transform.localPosition += Vector3.up * (speed * Time.deltaTime);
            yield return new WaitForSeconds(Time.deltaTime);
        }

	}
	
	void Update () {

	}


}

}
