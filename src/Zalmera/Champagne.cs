/*
 * Pours champagne into a glass: while dragged over a container tagged Glass whose parent Glass is
 * neither broken nor filled, a coroutine plays the Fill animation and pouring sound, then fills
 * the glass once the first animation clip has run plus half a second. Leaving the glass or
 * releasing the mouse stops the coroutine, returns the animator to Default and silences the sound,
 * so an interrupted pour leaves the glass empty. isFilling keeps further drag ticks from starting
 * a second pour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
    public class Champagne : MonoBehaviour
    {
        PickController pc;
        AudioController ac;
        Glass glass;
        bool isFilling;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += MouseDragCollHit;
            pc.OnMouseDragNoCollHit += MouseDragNoCollHit;
            pc.OnMouseUp += HandleMouseUp;

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "pour drink");
            pc.disableMove = false;
        }

        void HandleMouseUp()
        {
            StopAllCoroutines();
            isFilling = false;
            glass = null;
            GetComponent<Animator>().Play("Default");
            ac.Stop();
        }

        void MouseDragCollHit(Container con)
        {
            if(isFilling)
            {
                return;
            }

            if(con.tagName == TagName.Glass)
            {
                // The container must sit directly under an object that carries Glass.
                glass = con.transform.parent.GetComponent<Glass>();

                if (!glass.broken && !glass.isFilled && !isFilling)
                {
                    StartCoroutine(FillGlass());
                }
            }

        }

        void MouseDragNoCollHit()
        {
            StopAllCoroutines();
            ac.Stop();
            GetComponent<Animator>().Play("Default");
            glass = null;
            isFilling = false;
        }

        IEnumerator FillGlass()
        {
            if (!isFilling)
            {
                isFilling = true;

                yield return null;

                GetComponent<Animator>().Play("Fill");

                if (!ac.IsPlaying)
                {
                    ac.Play();
                }

                // For example, a 1.2 s first clip means a 1.7 s wait before Fill is called.
                yield return new WaitForSeconds(GetComponent<Animator>().runtimeAnimatorController.animationClips[0].length + 0.5f);

                glass.Fill();
            }

        }

    }
}
