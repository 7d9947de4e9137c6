/*
 * Drives a car in on one click and back out on the next, and blinks a green light between trips.
 * Each accepted press seats the bellboy in the driver container if it is empty, flips pressed and
 * blocks further presses until the move coroutine finishes. Driving in stops the blink, keeps
 * passengers centred and then drops the car's suitcases. Driving out closes open doors, re-enables
 * the lower edge collider, parks the car at its parent's origin and restarts the blink.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class CallCar : MonoBehaviour
    {
        public PickController bellBoy;
        public Container driverCont;
        public Transform[] car;
        public Transform carIn;
        public Transform carOut;
        public SpriteRenderer green;
        public EdgeCollider2D edgeColliderDown;

        PickController pc;
        int carIndex;
        bool pressed;
        /// <summary>
        /// Cleared on each accepted press and set again only when a move coroutine ends, so clicks
        /// during a trip are ignored.
        /// </summary>
        bool canCallCar = true;

        public AudioClip driveInAudio;
        public AudioClip driveOutAudio;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleOnMouseDown;

            InvokeRepeating("Blink", 2, 1);
        }

        void HandleOnMouseDown()
        {
            if (!canCallCar) return;
            if (driverCont.IsEmpty)
            {
                bellBoy.GetComponent<CharController>().ResetVis();
                bellBoy.GetComponent<CharController>().ChangeStance(CharController.StanceTypes.SITTING);
                driverCont.Receive(bellBoy);

            }

            pressed = !pressed;

            canCallCar = false;

            if (pressed)
            {
                StartCoroutine(YMoveCarIn(carIn));
            }
            else
            {
                foreach (var item in car)
                {
                    if (item.GetComponentInChildren<DoorCar>().isOpen)
                        item.GetComponentInChildren<DoorCar>().CloseDoor();
                }
                StartCoroutine(YMoveCarOut(carOut));
            }
        }

        IEnumerator YMoveCarIn(Transform target)
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, driveInAudio.name);

            CancelInvoke("Blink");
            CancelInvoke("StopBlink");
            green.enabled = false;
            float timer = 0;
            while (timer < 3)
            {
                // The factor is timer * 0.05, so at 1 second each frame covers 5% of the remaining
                // gap, so the car eases toward target and may stop short of it.
                car[carIndex].position = Vector3.Lerp(car[carIndex].position, target.position, timer * 0.05f);
                timer += Time.deltaTime;

                foreach (var charCon in car[carIndex].GetComponentsInChildren<CharController>(true))
                {
                    // Zeroes the local x of every character, inactive ones included, to keep them
                    // centred in the car during the move.
                    charCon.transform.localPosition = new Vector3(0, charCon.transform.localPosition.y, charCon.transform.localPosition.z);
                }

                edgeColliderDown.enabled = false;
                yield return null;
            }
            // Suitcases are detached, lifted 1 unit, drawn at sorting order 865 and made
            // non-kinematic so physics takes over.
            foreach (var sc in car[carIndex].GetComponentsInChildren<Suitcase>())
            {
                sc.transform.SetParent(null);
                sc.transform.position += new Vector3(0, 1f, 0);
                sc.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 865;
                sc.GetComponent<PickController>().RigidbodyObj.isKinematic = false;
            }
            canCallCar = true;
        }

        IEnumerator YMoveCarOut(Transform target)
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, driveOutAudio.name);
            float timer = 0;
            while (timer < 2)
            {
                car[carIndex].position = Vector3.Lerp(car[carIndex].position, target.position, timer * 0.05f);
                timer += Time.deltaTime;
                yield return null;
            }
            edgeColliderDown.enabled = true;
            canCallCar = true;

            car[carIndex].localPosition = Vector3.zero;
            carIndex++;
            if (carIndex >= car.Length)
            {
                carIndex = 0;
            }
            InvokeRepeating("Blink", 0.5f, 1);
        }

        /// <summary>
        /// Hides the light and shows it again 0.5 seconds later; repeated every second, this gives
        /// a half-on, half-off blink.
        /// </summary>
        void Blink()
        {
            green.enabled = false;
            Invoke("StopBlink", 0.5f);
        }

        void StopBlink()
        {
            green.enabled = true;
        }
    }
}
