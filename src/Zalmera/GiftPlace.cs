/*
 * A slot a gift is delivered to. At Start it registers in GameManager.Places and hides itself.
 * Bring shows the slot but hides its enabled sprites, remembering them. BringAnim moves the main
 * camera to the scene edge named by ob's GiftItem side, then GoToPostion carries obj onto this
 * place. When the move ends, Unlocked(gift) re-enables the remembered sprites if gift is ob, and
 * obj is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zalmera;
using System;

namespace Zalmera
{
    public class GiftPlace : MonoBehaviour {

        /// <summary>
        /// The gift this place belongs to. Unlocked compares against it, and BringAnim reads its
        /// GiftItem side.
        /// </summary>
        public GameObject ob;
        
        /// <summary>
        /// Sprites hidden by Bring and re-enabled by Unlocked.
        /// </summary>
        List<SpriteRenderer> activeSprites;

        public Action done;

        void Start () 
        {
            GameManager.Instance.Places.Add(this);
            gameObject.SetActive(false);
            activeSprites = new List<SpriteRenderer>();
        }

        IEnumerator BringAnim(GameObject obj, GameObject gift)
        {
            Vector3 cameraStartPosition = Camera.main.transform.position;
            Vector3 endPosition = Vector3.zero;

            if(ob.GetComponent<GiftItem>().position == GiftItem.GiftPosition.Left)
            {
                endPosition = new Vector3(GetMaxPosition(true), Camera.main.transform.position.y, Camera.main.transform.position.z);
            }
            else
            {
                endPosition = new Vector3(GetMaxPosition(false), Camera.main.transform.position.y, Camera.main.transform.position.z);
            }

            // The camera jumps straight to the edge position without interpolation.
            Camera.main.transform.position = endPosition;

            Vector3 start = obj.transform.position;
            StartCoroutine(GoToPostion(obj.transform, start, transform.position, true, obj, gift));

            yield return null;
        }

        public void Bring(GameObject obj, GameObject gift)
        {
            gameObject.SetActive(true);
            // Only sprites that are enabled now are hidden and remembered, so sprites that were
            // off stay off after Unlocked.
            foreach (SpriteRenderer child in GetComponentsInChildren<SpriteRenderer>())
            {
                if(child.enabled)
                {
                    activeSprites.Add(child);
                    child.enabled = false;
                }
            }
            StartCoroutine(BringAnim(obj, gift));
        }

        public void Unlocked(GameObject obj)
        {
            if(ob == obj)
            {
                transform.localScale = Vector3.one;
                foreach (SpriteRenderer srs in activeSprites)
                {
                    srs.enabled = true;
                }
                gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Moves linearly from start to to, with t growing by frame time, so the move takes about
        /// one second. When destroy is true, it unlocks gift and then destroys obj.
        /// </summary>
        IEnumerator GoToPostion(Transform what, Vector3 start, Vector3 to, bool destroy = false, GameObject obj = null, GameObject gift = null)
        {
            float i = 0;

            while(i < 1f)
            {
                i += Time.deltaTime;
                what.position = Vector3.Lerp(start, to, i);
                yield return null;
            }

            if (destroy)
            {
                Unlocked(gift);
                Destroy(obj);
            }
        }

        /// <summary>
        /// Returns the camera x that puts the view edge 0.1 units inside the selected scene's Left
        /// or Right marker. Example: Left at -10 with width 8 gives -10 + 0.1 + 4 = -5.9. If no
        /// scene matches, both edges stay 0.
        /// </summary>
        private float GetMaxPosition(bool left)
        {
            float leftPosition = 0;
            float rightPosition = 0;
            foreach (Scene scene in ScreenManager.Instance.Scenes)
            {
                if (ScreenManager.Instance.SelectedScene == scene.currentScene)
                {
                    leftPosition = scene.Left.transform.position.x;
                    rightPosition = scene.Right.transform.position.x;

                }
            }

            if (left)
            {
                return leftPosition + 0.1f + Camera2D.Instance.Width / 2;
            }
            else
            {
               return rightPosition - 0.1f - Camera2D.Instance.Width / 2;
            }

        }
    }
}
