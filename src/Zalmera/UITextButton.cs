/*
 * A clickable with a label and a flag marking the right answer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    public class UITextButton : UIClickable
    {
        public Text txt;
        public bool isCorrect = false;
    }
}
