/*
 * Alternates between two inspector-assigned events on successive clicks: odd clicks raise
 * firstClick and even clicks raise secondClick.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Zalmera
{
    public class EventOnToggle : MonoBehaviour
    {
        public UnityEvent firstClick;
        public UnityEvent secondClick;

        PickController pc;
        bool firstClicked;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleOnMouseDown;
        }

        void HandleOnMouseDown()
        {
            if (!firstClicked)
            {
                // The null checks let either event be left unset.
                if (firstClick != null)
                    firstClick.Invoke();
                firstClicked = true;
            }
            else
            {
                if (secondClick != null)
                    secondClick.Invoke();
                firstClicked = false;
            }
        }
    }
}
