/*
 * Fills a ring with eight sector pieces, 45 degrees apart, chosen at random each time the object
 * is enabled. Each sector is active with 50% chance. An active one becomes a black "chassis" piece
 * with 80% chance, or a red "barrier" piece otherwise. Two follow-up passes adjust the ring: if
 * all eight are active, one is switched off, and if no active sector is chassis, one is forced to
 * chassis.
 */
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 
    /// 底板上方产生八个扇形底板
    /// 
    /// </summary>
    public class GroundCreateSector : MonoBehaviour
    {
        /// <summary>
        /// 扇形底板预制体
        /// </summary>
        public GameObject sectorPrefabs;
        /// <summary>
        /// These are fields, so they keep values between enables; with no active sector,
        /// isWithoutChassis keeps its previous value.
        /// </summary>
        private bool isAllActive;
        private bool isWithoutChassis;

        private void OnEnable()
        {
            // Each enable adds eight more children without removing earlier ones, and the later
            // passes scan all children.
            for (int i = 0; i < 8; i++)
            {


                GameObject sector = Instantiate(sectorPrefabs);


                sector.transform.parent = transform;
                sector.transform.localPosition = new Vector3(0, -0.5f, 0);
                sector.transform.localEulerAngles = Vector3.up * 45 * i;
                if (Random.Range(0, 100) < 50)
                {
                    sector.SetActive(true);
                }
                else
                {
                    sector.SetActive(false);
                }

                if (sector.activeSelf)
                {
                    if (Random.Range(0, 100) < 80)
                    {
                        sector.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = Color.black;
                        sector.transform.GetChild(0).tag = "chassis";
                    }
                    else
                    {
                        sector.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = Color.red;
                        sector.transform.GetChild(0).tag = "barrier";
                    }
                }
            }
            // Ends true only if the loop reaches the last child without meeting an inactive one.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (!transform.GetChild(i).gameObject.activeSelf)
                {
                    isAllActive = false;
                    break;
                }

                isAllActive = true;
            }

            if (isAllActive)
            {
                transform.GetChild(Random.Range(0, transform.childCount)).gameObject.SetActive(false);
            }

            // Stops false at the first active chassis; active non-chassis pieces set it true, and
            // inactive ones are ignored.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf)
                {
                    if (transform.GetChild(i).GetChild(0).tag == "chassis")
                    {
                        isWithoutChassis = false;
                        break;
                    }
                    isWithoutChassis = true;
                }
            }

            if (isWithoutChassis)
            {
                // The child is drawn from all children, active or not.
                GameObject g = transform.GetChild(Random.Range(0, transform.childCount)).gameObject;
                g.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = Color.black;
                g.transform.GetChild(0).tag = "chassis";
            }
        }



        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
