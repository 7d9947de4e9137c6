/*
 * Sets the pencil's z rotation by event: rotationOnClick when pressed, rotationInHand when
 * accepted by a right-hand or None container, and angle when it hits the ground or is released
 * outside any container while pc.onFreezeLayer is true. inCont records acceptance and is cleared
 * on every mouse press.
 */
using UnityEngine;

namespace Zalmera
{
    public class Pencil : MonoBehaviour
    {
        PickController pc;
        Vector3 penPos;
        bool inCont;

        public bool rotateOnClick;

        public float rotationOnClick;
        public float rotationInHand;
        /// <summary>
        /// Defaults to 90, so a pencil at rest is turned to 90 degrees unless the inspector sets
        /// otherwise.
        /// </summary>
        public float angle = 90;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnWasAccepted += HandleOnWasAccepted;
            pc.OnHitGround += HandleOnHitGround;
            pc.OnMouseDown += HandleOnMouseDown;
            pc.OnMouseUp += HandleOnGround;
        }

        void HandleOnGround()
        {
            if (!inCont && pc.onFreezeLayer)
            {
                transform.eulerAngles = new Vector3(0, 0, angle);
            }
        }

        void HandleOnWasAccepted(Container cont)
        {
            inCont = true;

            if (cont.tagName == TagName.NONE || cont.tagName == TagName.CharHandR)
            {
                transform.eulerAngles = new Vector3(0, 0, rotationInHand);
            }
        }

        void HandleOnHitGround(Collision2D coll)
        {
            transform.eulerAngles = new Vector3(0, 0, angle);
        }

        void HandleOnMouseDown()
        {
            inCont = false;

            transform.eulerAngles = new Vector3(0, 0, rotationOnClick);
        }
    }
}
