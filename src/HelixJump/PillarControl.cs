/*
 * Builds a stack of ground pieces as children of the pillar and rotates the pillar while the mouse
 * is dragged sideways. Once the main camera drops below the pillar, it destroys the old pieces,
 * moves the pillar down 200 units and builds a new stack.
 */
using UnityEngine;
using System.Collections;

namespace HelixJump {

/// <summary>
/// 转动圆柱体
/// </summary>
public class PillarControl : MonoBehaviour
{
    [Header("旋转速度")]
    public float RotateSpeed = 0.1f;
	[Header("柱子上底板个数")]
	[Range(6,10)]
	public int groundNumber=10;

	public GameObject groundEmpty;
	public GameObject groundStart;
    private Vector2 inputPosition;
    float offset;

    private void OnEnable()
	{
		CreateGround ();
    }

    void Start()
    {

    }

    void Update()
    {
        RotatePillar();
		CameraDetection ();
    }

	void CameraDetection()
	{
		if (Camera.main.transform.position.y < transform.position.y) 
		{
			for (int index = transform.childCount - 1; index >= 0; index--) 
			{
				ChildDestroy (transform.GetChild (index).gameObject);
			}
			transform.position=transform.position-Vector3.up*200;
			CreateGround ();
			// Destroy only takes effect at the end of the frame, so this loop still visits the old
			// children as well as the new ones.
			for(int i=0;i<transform.childCount;i++)
			{
				transform.GetChild (i).GetComponent<GroundTrigger> ().isEnter=false;

			}
		}
	}

    /// <summary>
    /// 旋转柱子
    /// </summary>
    private void RotatePillar()
    {
        if (Input.GetMouseButtonDown(0))
        {
            inputPosition = Input.mousePosition;
            StartCoroutine(PillarRotate());
        }
    }

    IEnumerator PillarRotate()
    {
        while (Input.GetMouseButton(0))
        {
            Vector2 mousePos = Input.mousePosition;
            // Offset is the horizontal pixel change since the last frame. It is multiplied by
            // RotateSpeed and applied about the down axis.
            offset = mousePos.x - inputPosition.x;
            inputPosition = Input.mousePosition;
            transform.Rotate(Vector3.down * offset * RotateSpeed);

            yield return new WaitForSeconds(0);
        }
    }



	void ChildDestroy(GameObject child)
	{
		Destroy(child);
	}



	void CreateGround()
	{
		for (int i = 0; i < groundNumber; i++) 
		{
            GameObject ground;
            // When starting or reviving, the piece with the highest index, which is the topmost,
            // is the start piece.
            if (PlayerControl.Instance.isStartOrRevive && i == groundNumber-1)
            {
                ground = Instantiate (groundStart);
            }
            else
            {
                ground = Instantiate(groundEmpty);
            }
            ground.transform.parent = transform;
            // Spacing uses integer division. With 10 pieces each step is 10 units, from 0 to 90;
            // with 6 pieces it is 16 units, from 0 to 80.
            ground.transform.localPosition=Vector3.up*i*(100/groundNumber);
		}
	}




}

}
