/*
 * Plays a throw sound whenever the attached container receives an object, using the tissue sound
 * when the object's name contains "Paper" (case-sensitive) and the garbage-bag sound otherwise.
 */
using UnityEngine;

namespace Zalmera
{
    public class LONTrash : MonoBehaviour
    {
        Container cont;

        void Start()
        {
            cont = GetComponent<Container>();

            cont.OnReceivedObject += HandleRecive;
        }

        void HandleRecive(PickController pc)
        {
            if (pc.name.Contains("Paper"))
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "trash_can_-_throw_tissue_paper");
            else
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "throw garbage in cart garbage bag");
        }
    }
}
