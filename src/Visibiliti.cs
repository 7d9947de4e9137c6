/*
 * Reports renderer visibility through OnVisibility: becoming visible fires true at once, while
 * becoming invisible fires false only after one second, and only if it has not become visible
 * again.
 */
using UnityEngine;

public class Visibiliti : MonoBehaviour
{
    public System.Action<bool> OnVisibility;
    public bool isVisible = false;

    void Invisible()
    {
        if (OnVisibility != null)
        {
            OnVisibility(false);
        }
    }

    void OnBecameVisible()
    {
        isVisible = true;

        CancelInvoke("Invisible");

        if (OnVisibility != null)
        {
            OnVisibility(true);
        }
    }

    void OnBecameInvisible()
    {
        isVisible = false;

        Invoke("Invisible", 1f);
    }
}
