/*
 * Acts as the goal at the bottom of the tower. The first collision with the player spawns the
 * particle_lihua prefab at its centre, stops the player's sprint particle and switches to the
 * success window. While enabled, it also listens for the player's bottom-colour change and
 * recolours its own material.
 */
using UnityEngine;

namespace HelixJump {
public class TheEndTrigger : MonoBehaviour {

	bool isEnter;
	public GameObject particle_lihua;
	// Use this for initialization
	void Start () {	
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (CameraControl.instance.isHelixDown) 
		{
			if (gameObject != null) 
			{
				
			}
		}
	}

	void OnCollisionEnter(Collision collisionInfo)
	{
		// isEnter makes the success handling run only once per instance, and nothing here resets
		// it.
		if (isEnter) 
		{
			return;
		}
		if (collisionInfo.collider.tag == "player") 
		{
			isEnter = true;
			GameObject particle = Instantiate (particle_lihua);
			particle.transform.SetParent (transform);
			particle.transform.localPosition = Vector3.zero;

			PlayerControl.Instance.SprintParticle (false);
			UIManager.Instance.ChangeWindow (UIWindowID.SuccessWindow);
		}
	}

	void OnEnable()
	{
		PlayerControl.Instance.BottomColorChange += BottomColorUpdate;
	}

	void OnDisable()
	{
		PlayerControl.Instance.BottomColorChange -= BottomColorUpdate;
	}

	void BottomColorUpdate()
	{
		transform.GetComponent<MeshRenderer> ().material.color = PlayerControl.Instance.ParticleColorUpdate ();
	}
}

}
