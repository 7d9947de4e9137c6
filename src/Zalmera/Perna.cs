/*
 * Swaps a draggable prop between two looks as it is dragged over or away from a Perne or
 * PerneRight slot. Start caches the scene sprite of the first child and the collider size, then
 * subscribes to the PickController's drag and accept/remove events, so it must run before those
 * events fire. Hovering a free slot snaps the prop onto the slot, uses stage2 and the newBoxPos
 * size, and may mirror it. A slot whose CheckIfSleep reports sleeping instead lowers the prop and
 * keeps stage1. Accepting a drop disables the slot's collider, and removal enables it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    public class Perna : MonoBehaviour {
        private PickController pc;
        private Sprite stage1;
        private SpriteRenderer sr;
        public Sprite stage2;
        public Vector2 newBoxPos;
        private Vector2 oldBoxSize;
        private BoxCollider2D box;
        public TagName tagName;
        public bool isLeft;
        #region Unity methods

        #endregion
        // Use this for initialization
        void Start () 
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleMouseDragCollHit;
            pc.OnMouseDragNoCollHit += HandleMouseDragNoCollHit;
            pc.OnWasRemoved += HandleOnwasRemoved;
            pc.OnWasAccepted += HandleOnWasAccepted;

            sr = transform.GetChild(0).GetComponent<SpriteRenderer>();
            box = transform.GetComponent<BoxCollider2D>();
            // oldBoxSize stores the collider's size; HandleMouseDragNoCollHit and
            // ChangeStage(true) restore it.
            oldBoxSize = box.size;

            stage1 = sr.sprite;
        }
        
        private void HandleMouseDragCollHit(Container cont)
        {
            // Only the two slot tags react; hovering any other container leaves scale, sprite and
            // collider as they are.
            if (cont.tagName == TagName.PerneRight || cont.tagName == TagName.Perne)
            {
                // Mirror rule: an isLeft prop flips only over a PerneRight slot, any other prop
                // flips only over a Perne slot.
                if (isLeft)
                {
                    if (cont.tagName == TagName.PerneRight)
                        transform.localScale = new Vector3(-1, 1, 1);
                }
                else if (cont.tagName == TagName.Perne)
                    transform.localScale = new Vector3(-1, 1, 1);
                // On a sleeping slot the prop gets local y -0.6 and stage1 through
                // ChangeStage(true), and it returns before the snap below, so it keeps its own x.
                if (cont.GetComponent<CheckIfSleep>().isSleeping)
                {
                    transform.localPosition = new Vector3(0, -0.6f, 0);
                    ChangeStage(true);
                    return;
                }
                // Otherwise the prop is moved to the slot's world position and takes the hover
                // look.
                pc.transform.position = cont.transform.position;
                sr.sprite = stage2;
                box.size = newBoxPos;
            }
        }     

        private void HandleMouseDragNoCollHit()
        {
            // Leaving every container undoes both the mirroring and the hover look.
            transform.localScale = new Vector3(1f, 1f, 1f);
            sr.sprite = stage1;
            box.size = oldBoxSize;
        }

        private void HandleOnWasAccepted(Container cont)
        {
            if (cont.tagName == TagName.PerneRight || cont.tagName == TagName.Perne)
            {
                // With its collider off, the occupied slot cannot be hit by later drags until
                // HandleOnwasRemoved turns it back on.
                cont.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        private void HandleOnwasRemoved(Container cont)
        {
            if (cont.tagName == TagName.PerneRight || cont.tagName == TagName.Perne)
            {
                cont.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        /// <summary>
        /// true gives stage1, the original size and local y -0.6; false gives stage2, newBoxPos and
        /// y 0. Both keep x and z.
        /// </summary>
        public void ChangeStage(bool toSleep)
        {
            if(toSleep)
            {
                sr.sprite = stage1;
                box.size = oldBoxSize;
                transform.localPosition = new Vector3(transform.localPosition.x, -0.6f, transform.localPosition.z);
            }
            else
            {
                sr.sprite = stage2;
                box.size = newBoxPos;
                transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);
            }
            
        }
    }

}
