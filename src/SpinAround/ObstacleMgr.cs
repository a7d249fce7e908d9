using UnityEngine;
using SpinAround;


namespace SpinAround
{
    /// <summary>
    /// Both Start and Update are empty, so this component has no effect.
    /// </summary>
    public class ObstacleMgr : MonoBehaviour
    {
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
			
		}
    }
}
