/*
 * Spins a jewel in place. When an object tagged "player" enters its trigger, it shows a floating
 * text, adds one jewel, plays a sound and destroys itself.
 */
using UnityEngine;

namespace HelixJump {

public class JewelTrigger : MonoBehaviour {
    bool isTrigger;

	public float rotateSpeed=1;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
		// No Time.deltaTime is applied, so rotateSpeed is in degrees per frame.
		transform.Rotate (Vector3.up*rotateSpeed);
	}

	void OnTriggerEnter(Collider colliderInfo)
	{
		if (colliderInfo.tag == "player")
		{
			CreateNumberEx.Instance.CreateNumberEffect("钻石+1",Color.yellow,new Vector3(-30f,50,0),50);

			JewelMgr.Instance.AddJewel (1);
			SoundManager.Instance.PlaySound (SoundType.EatJewel);
			Destroy(this.gameObject);
		}
	}


}

}
