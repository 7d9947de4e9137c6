/*
 * Clamps the local x of each object received by the attached container into the range limmitXl to
 * limmitXr, leaving y and z untouched.
 */
using UnityEngine;

namespace Zalmera
{
    public class LimmitContainer : MonoBehaviour
    {
        Container c;
        Transform t;

        // Use this for initialization
        void Start()
        {
            c = GetComponent<Container>();
            c.OnReceivedObject += HandleRecivedObject;
        }

        public float limmitXl, limmitXr;

        void HandleRecivedObject(PickController pc)
        {
            print(pc.transform.parent.name);
            // For example, with limits -2 and 3, an object dropped at x = 4 moves to x = 3, and
            // one at x = 1 stays put.
            if (pc.transform.localPosition.x < limmitXl)
            {
                pc.transform.localPosition = new Vector3(limmitXl, pc.transform.localPosition.y, pc.transform.localPosition.z);
            }
            else if (pc.transform.localPosition.x > limmitXr)
            {
                pc.transform.localPosition = new Vector3(limmitXr, pc.transform.localPosition.y, pc.transform.localPosition.z);
            }

        }
    }
}
