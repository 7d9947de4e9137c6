/*
 * While dragged, destroys the parent object of any hit container tagged Aspirator, but only after
 * CanClean(true) has enabled cleaning.
 */
using UnityEngine;

namespace Zalmera
{
    public class Aspirator : MonoBehaviour
    {
        PickController pc;
        public bool canClean;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleHover;
        }

        public void CanClean(bool status)
        {
            canClean = status;
        }

        void HandleHover(Container cont)
        {
            if (cont.tagName == TagName.Aspirator && canClean)
            {
                // Removes the container's whole parent, not just the container.
                Destroy(cont.transform.parent.gameObject);
            }
        }
    }
}
