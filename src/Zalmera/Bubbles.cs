/*
 * Listens for acceptance on the PickController two levels up the hierarchy and checks whether the
 * accepting container's parent object is named "Shower".
 */
using UnityEngine;

namespace Zalmera
{
    public class Bubbles : MonoBehaviour
    {
        public PickController pc;
        public Shower shower;

        void Start()
        {
            pc = transform.parent.parent.GetComponent<PickController>();
            pc.OnWasAccepted += OnWasAccepted;
        }

        void OnWasAccepted(Container cont)
        {
            if (cont.transform.parent.name == "Shower")
            {
            }
        }

    }
}
