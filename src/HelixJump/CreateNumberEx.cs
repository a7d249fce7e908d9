/*
 * Spawns floating text: CreateNumberEffect clones the numberText template under this object, sets
 * its text, colour, size and local position, and starts Rise. Rise moves the copy up by speed
 * units a second for lifeTime seconds, then destroys it; with the defaults of 100 and 0.5 it
 * climbs about 50 units.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace HelixJump
{
    /// <summary>
    /// 飘字: a copy of the number text rises and disappears.
    /// </summary>
    public class CreateNumberEx : MonoBehaviour
    {
        public static CreateNumberEx Instance;

        [Header("飘字")]
        public Text numberText;
        [Header("上升速度")]
        public float speed = 100f;
        [Header("存在时间")]
        public float lifeTime = 0.5f;

        private void Awake()
        {
            Instance = this;
        }

        public void CreateNumberEffect(string text, Color color, Vector3 pos, int size)
        {
            Text number = Instantiate(numberText);
            // Passing false keeps the copy's local layout rather than its world position under the
            // new parent.
            number.transform.SetParent(transform, false);
            number.transform.localPosition = pos;
            number.text = text;
            number.color = color;
            number.fontSize = size;
            StartCoroutine(Rise(number.gameObject));
        }

        private IEnumerator Rise(GameObject number)
        {
            // Time is summed from frame times, so the last frame can carry it slightly past
            // lifeTime before the copy is destroyed.
            for (float time = 0; time < lifeTime; time += Time.deltaTime)
            {
                number.transform.localPosition += Vector3.up * speed * Time.deltaTime;
                yield return null;
            }
            Destroy(number);
        }
    }
}
