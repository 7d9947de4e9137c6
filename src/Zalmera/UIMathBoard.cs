/*
 * Shows a one-digit addition with three answer buttons and opens the selected promoted game's
 * store link only when the right one is pressed. Show draws a new sum each time, and a wrong press
 * shows the try-again text and draws another, so the board stays open until it is answered. The
 * answers go into random slots, and each button's isCorrect flag records which slot holds the sum.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    public class UIMathBoard : UIPopup
    {
        public Text txtQuestion;
        public UITextButton[] txtBtnAnswers;
        public Text txtTryAgain;

        // Use this for initialization
        void Start()
        {
            for(int i = 0; i < txtBtnAnswers.Length; i++)
            {
                // Start runs once, so each answer button gets a single subscription.
                txtBtnAnswers[i].OnClickThis += HandleClick;
            }   
        }

        public void Reset()
        {
            Hide();
        }

        public new void Show()
        {
            base.Show();
            Equation();
            txtTryAgain.enabled = false;
        }

        void HandleClick(UIClickable button)
        {
            var uiButton = button.GetComponent<UITextButton>();

            // Only buttons whose uniqueID contains "answer" count as answers.
            if(uiButton.uniqueID.Contains("answer"))
            {
                if(uiButton.isCorrect)
                {
                    OpenAppStore();
                }
                else
                {
                    txtTryAgain.enabled = true;
                    Equation();
                }
            }
        }

        private void Equation()
        {
            var rnd = new Randomizer(1, 8);
            //Nr1
            int nr1 = rnd.getRandom();

            //Nr2
            int nr2 = 10;
            int TotalnrAdvert = 10;

            // Redraws the second number until the sum is at most 9; the Randomizer never repeats,
            // so nr2 differs from nr1 and sums run from 3 to 9.
            while (TotalnrAdvert > 9)
            {
                nr2 = rnd.getRandom();
                TotalnrAdvert = nr1 + nr2;
            }

            //RndAnswer Nr
            int falseAnswer1, falseAnswer2;
            falseAnswer1 = falseAnswer2 = TotalnrAdvert;

            rnd = new Randomizer(1, 8);

            while (falseAnswer1 == TotalnrAdvert)
                falseAnswer1 = rnd.getRandom();
            // Both wrong answers come from 1 to 8 and differ from the sum and from each other.
            while (falseAnswer2 == TotalnrAdvert || falseAnswer2 == falseAnswer1)
                falseAnswer2 = rnd.getRandom();

            int[] answers = new int[3] { TotalnrAdvert, falseAnswer1, falseAnswer2 };

            rnd.reset();
            rnd = new Randomizer(0, 2);

            for (int i = 0; i < 3; i++)
            {
                // Three no-repeat draws from 0 to 2 give each answer its own slot, so
                // txtBtnAnswers needs at least three entries; the first answer placed is the sum.
                int selection = rnd.getRandom();
                if (i == 0)
                {
                    txtBtnAnswers[selection].txt.text = answers[i].ToString();
                    txtBtnAnswers[selection].isCorrect = true;
                }
                else
                {
                    txtBtnAnswers[selection].txt.text = answers[i].ToString();
                    txtBtnAnswers[selection].isCorrect = false;
                }
            }

            txtQuestion.text = nr1.ToString() + "+" + nr2.ToString() + " = ?";
        }

        private void OpenAppStore()
        {
            if(UICanvasMainScene.Instance.SelectedItem != null)
                UICanvasMainScene.Instance.SelectedItem.OpenStoreLink();

			UICanvasMainScene.Instance.HideScreen (UIScreen.Type.ParentalControl);

        }

    }
}
