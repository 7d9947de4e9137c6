/*
 * Keeps shoes in a character's feet slot by reacting to its Container's events. An arriving item
 * is snapped to the slot origin with its collider off, a removed item gets its collider back, and
 * a discarded item is handed back to physics.
 */
using UnityEngine;

namespace Zalmera
{
    public class Feet : MonoBehaviour
    {
        Container con;

        void Start()
        {
            con = GetComponent<Container> ();
            con.OnReceivedObject += HandleReceivedObject;
            con.OnRemovedObject += HandleRemovedObject;
            con.OnDiscardObject += HandleDiscardObject;
            // A shoe already parented here at startup is handled like a received one: Z is left
            // alone, shoe depth is set through ClothSetup and its collider is turned off.
            if (transform.childCount > 0)
            {
                con.setZtoZero = false;
                GetComponentInParent<CharController>().GetComponentInChildren<ClothSetup>().setShoeZPosition();
                transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        private void HandleReceivedObject(PickController pc)
        {
			pc.transform.localPosition = Vector3.zero;
            pc.GetComponent<BoxCollider2D>().enabled = false;
            // The same lookup runs twice, so the shoe depth is only set when a ClothSetup exists
            // under the parent CharController.
            if (GetComponentInParent<CharController>().GetComponentInChildren<ClothSetup>() != null)
            {
                GetComponentInParent<CharController>().GetComponentInChildren<ClothSetup>().setShoeZPosition();
            }
        }
        private void HandleRemovedObject(PickController pc)
        {
            pc.GetComponent<BoxCollider2D>().enabled = true;
        }
        private void HandleDiscardObject(PickController pc)
        {
            // Turning off kinematic lets gravity and forces move the discarded item again.
            pc.GetComponent<Rigidbody2D>().isKinematic = false;
        }
    }
}
