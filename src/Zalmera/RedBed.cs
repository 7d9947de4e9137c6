/*
 * Toggles a fold-out bed between its Open and Close Animator states on each tap and plays a
 * matching sound. A tap is ignored while all six slot objects are active and any of them has a
 * child. Each tap stops any running coroutine before starting the next one, so a quick second tap
 * cuts off the unfinished one. The Animator is enabled only for the duration of a move, and
 * disabling it afterwards holds the reached pose. EnableContainers and DisableContaners switch all
 * six slot colliders together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
	public class RedBed : MonoBehaviour {

        private PickController pc;
        public bool Opend;
        private Animator anim;
        public GameObject unu;
        public GameObject doi;
        public GameObject trei;
        public GameObject patru;
        public GameObject cinci;
        public GameObject sase;
        private Container sittingArea;
        private Container blanket;

        #region Unity methods

        #endregion
        // Use this for initialization
        void Start () 
		{
            pc = GetComponent<PickController>();
            anim = GetComponent<Animator>();
            pc.OnMouseDown += HandleOnMouseDown;
		}

        private void HandleOnMouseDown()
        {
            // Only direct children are counted. If even one of the six slot objects is inactive,
            // this check is skipped and the tap always toggles.
            if (unu.activeSelf && doi.activeSelf && trei.activeSelf && patru.activeSelf && cinci.activeSelf && sase.activeSelf)
            {
                if (unu.transform.childCount > 0 || doi.transform.childCount > 0 || trei.transform.childCount > 0 ||
                    patru.transform.childCount > 0 || cinci.transform.childCount > 0 || sase.transform.childCount > 0)
                    return;
            }
            // Without this, an open and a close coroutine could both run and later disable the
            // Animator in the middle of the other's move.
            StopAllCoroutines();
            // Opend flips before any animation plays, so it holds the target state even if a
            // coroutine is cut short.
            Opend = !Opend;
            if (Opend)
            {
                StartCoroutine(OpenBed());      
            }
            else
            { 
                StartCoroutine(CloseBed());
            }

        }

        private IEnumerator OpenBed()
        {
            anim.enabled = true;
            anim.Play("Open");
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "recliner sofa open");
            yield return new WaitForSeconds(1f);
            // The Animator is disabled after one second whether or not the clip has ended.
            anim.enabled = false;
        }

        private IEnumerator CloseBed()
        {
            anim.enabled = true;
            // The wait uses the length reported for the next state on layer 0 before playing
            // Close, then the fixed second.
            yield return new WaitForSeconds(anim.GetNextAnimatorStateInfo(0).length);
            anim.Play("Close");
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "recliner sofa fold back");
            yield return new WaitForSeconds(1f);
            anim.enabled = false;
        }

        /// <summary>
        /// Nothing in this class calls these two methods. The six colliders are always set
        /// together.
        /// </summary>
        public void EnableContainers()
        {
            unu.GetComponent<BoxCollider2D>().enabled = true;
            doi.GetComponent<BoxCollider2D>().enabled = true;
            trei.GetComponent<BoxCollider2D>().enabled = true;
            patru.GetComponent<BoxCollider2D>().enabled = true;
            cinci.GetComponent<BoxCollider2D>().enabled = true;
            sase.GetComponent<BoxCollider2D>().enabled = true;
        }

        public void DisableContaners()
        {
            unu.GetComponent<BoxCollider2D>().enabled = false;
            doi.GetComponent<BoxCollider2D>().enabled = false;
            trei.GetComponent<BoxCollider2D>().enabled = false;
            patru.GetComponent<BoxCollider2D>().enabled = false;
            cinci.GetComponent<BoxCollider2D>().enabled = false;
            sase.GetComponent<BoxCollider2D>().enabled = false;
        }
        #region Editor methods

        #endregion
    }
}
