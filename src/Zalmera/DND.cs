/*
 * Swaps this item's sprite and collider size whenever any container accepts it, and restores both
 * when it is removed. A container tagged DND also takes over the display: the item's own sprite
 * hides and the container's SpriteRenderer shows, and removal reverses that.
 */
using UnityEngine;

namespace Zalmera
{
    public class DND : MonoBehaviour
    {
        PickController pc;
        public Sprite newSpr;
        Sprite oldSpr;
        Vector2 oldSize;
        public Vector2 newSize;
	
		void Start ()
        {
            pc = GetComponent<PickController>();

            oldSpr = transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;

            pc.OnWasAccepted += HandleOnWasAcc;
            pc.OnWasRemoved += HandleOnWasRem;

            // The original size comes from PickController's BoxColliderObj, so both sizes apply to
            // that same collider.
            oldSize = pc.BoxColliderObj.size;
        }

        void HandleOnWasAcc(Container cont)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = newSpr;
            pc.BoxColliderObj.size = newSize;

            if(cont.tagName == Zalmera.TagName.DND)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                cont.GetComponent<SpriteRenderer>().enabled = true;
            }
        }

        void HandleOnWasRem(Container cont)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = oldSpr;
            pc.BoxColliderObj.size = oldSize;

            if (cont.tagName == Zalmera.TagName.DND)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                cont.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
	}
}
