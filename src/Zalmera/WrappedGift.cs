using Zalmera;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
    public class WrappedGift : MonoBehaviour {

        [HideInInspector]
        public GameObject original;
        PickController pc;

        /// <summary>
        /// Seconds the pointer has stayed still during the current drag.
        /// </summary>
        float NonMove;
        float lastTime;
        Vector3 last;
        float Angle;
        bool right;

        public AudioClip clip;
        
        IEnumerator wait_frame()
        {
            yield return null;
            InputManager.Instance.Disable = false;
            gameObject.SetActive(false);
        }

        public void Swap()
        {
            // The drag on the wrapper ends first, then input is off until wait_frame turns it back
            // on a frame later. The coroutine can still run because the wrapper is only
            // deactivated inside it.
            pc.MouseUp();
            InputManager.Instance.Disable = true;
            StartCoroutine(wait_frame());
            original.SetActive(true);
            original.transform.position = transform.position;
            PickController originalPickController = original.GetComponent<PickController>();
            // Making the rigidbody non-kinematic lets physics move the revealed original.
            originalPickController.RigidbodyObj.isKinematic = false;
            originalPickController.SetSpritesSortingOrders(false);
        }

        private void Dragg()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            // Movement is measured from the previous drag call, not from Down, so slow steady
            // drags can still count as still.
            if (Vector2.Distance(last , InputManager.Instance.GetMousePosition) < 0.1f)
            {
                NonMove += Time.time - lastTime;
                Angle = UnityEngine.Random.Range(-2f, 2f);

                // Euler z runs from 0 to 360, so this tests for within 9 degrees of upright.
                // Inside that band it adds a random ±2 degree twist; outside it, the wrapper snaps
                // back to upright.
                if (transform.eulerAngles.z < 9f || transform.eulerAngles.z > 351f)
                    transform.Rotate(0, 0, Angle);
                else
                    transform.localRotation = Quaternion.identity;
            }
            else
            {
                NonMove = 0f;
            }
            if (NonMove > 1.4f)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "unwrap_gift" , 1f, false, false,true, 0f,null,false);
                Swap();
                transform.localRotation = Quaternion.identity;
            }

            // Updated on every drag call so the next call adds only the time since this one.
            lastTime = Time.time;
            last = InputManager.Instance.GetMousePosition;
        }

        void Down()
        {
            NonMove = 0f;
            last = InputManager.Instance.GetMousePosition;
            lastTime = Time.time;
        }

        void Up()
        {
            transform.localRotation = Quaternion.identity;
        }

        void Awake()
        {
            Help.FillComponent<PickController>(gameObject, ref pc, Help.Fill.Default);
            pc.OnMouseDrag += Dragg;
            pc.OnMouseDown += Down;
            pc.OnMouseUp += Up;
        }
    }
}
