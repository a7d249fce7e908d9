using System.Collections.Generic;
using UnityEngine;

namespace Stretch
{
    //皮肤系统, 挂在车上
    public class SkinSys : MonoBehaviour
    {
        [Header("皮肤车身")]
        public List<GameObject> skinBodies;

        private Player _player;

        void Awake()
        {
            _player = GetComponent<Player>();
        }

        /// <summary>
        /// Puts the skin's body in place of the car's current body and hands it to the Player.
        /// </summary>
        public void SetSkinComponent(int index)
        {
            GameObject old = _player.CarBody;
            GameObject body = Instantiate(skinBodies[index]);
            body.transform.SetParent(transform, false);
            body.transform.localPosition = old.transform.localPosition;
            body.transform.localRotation = old.transform.localRotation;
            Destroy(old);
            _player.ReSetSkinInit(body);
        }
    }
}
