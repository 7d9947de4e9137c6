/*
 * Shows a small addition quiz as a panel that is hidden and shown only through localScale (zero
 * hidden, one shown). BeginTest shows the panel, writes a sum of two random digits and fills three
 * answer labels, one of which holds the sum. ChoseA, ChoseB and ChoseC each check the picked
 * label's number, report the outcome through TestCompleted and hide the panel again.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Zalmera;

namespace Zalmera
{
    public class MaturityTest : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it refers to the most recently awoken instance.
        /// </summary>
        public static MaturityTest Instance;

        public Text Formula;
        public Text text_A;
        public Text text_B;
        public Text text_C;

        private int A;
        private int B;
        private int C;

        private int RESULT;

        /// <summary>
        /// Receives true for a correct pick and false otherwise; with no subscriber the result is
        /// dropped, but the panel still closes.
        /// </summary>
        public System.Action<bool> TestCompleted;

        private void Awake()
        {
            Instance = this;
            // The panel starts hidden by scale alone; the GameObject stays active, so Instance and
            // its handlers remain usable.
            transform.localScale = Vector3.zero;
        }

        public void Close()
        {
            transform.localScale = Vector3.zero;
        }

        public void BeginTest()
        {
            transform.localScale = Vector3.one;
            // Unity's integer Range excludes the upper bound, so the operands are 0–5 and 0–4 and
            // RESULT falls in 0–9; for example, 5 + 4 = 9.
            int num1 = UnityEngine.Random.Range(0, 6);
            int num2 = UnityEngine.Random.Range(0, 5);

            Formula.text = num1 + " + " + num2 + " =";
            RESULT = num1 + num2;
            // Chooses which of the three slots holds the answer (0, 1 or 2); the other two slots
            // get independent digits 0–9, which may equal RESULT.
            int num3 = UnityEngine.Random.Range(0, 3);
            switch (num3)
            {
                case 0:
                    A = RESULT;
                    B = UnityEngine.Random.Range(0, 10);
                    C = UnityEngine.Random.Range(0, 10);
                    break;
                case 1:
                    B = RESULT;
                    A = UnityEngine.Random.Range(0, 10);
                    C = UnityEngine.Random.Range(0, 10);
                    break;
                case 2:
                    C = RESULT;
                    A = UnityEngine.Random.Range(0, 10);
                    B = UnityEngine.Random.Range(0, 10);
                    break;
            }

            text_A.text = A.ToString();
            text_B.text = B.ToString();
            text_C.text = C.ToString();
        }

        public void ChoseA()
        {
            // Compares the shown value, not the slot, so any label whose number matches the sum
            // counts as correct.
            if (A == RESULT)
            {
                if (TestCompleted != null)
                    TestCompleted(true);    
            }
            else
            {
                if (TestCompleted != null)
                    TestCompleted(false);

            }

            transform.localScale = Vector3.zero;
        }
        public void ChoseB()
        {
            if (B == RESULT)
            {
                if (TestCompleted != null)
                    TestCompleted(true);
            }
            else
            {
                if (TestCompleted != null)
                    TestCompleted(false);

            }

            transform.localScale = Vector3.zero;
        }
        public void ChoseC()
        {
            if (C == RESULT)
            {
                if (TestCompleted != null)
                    TestCompleted(true);
            }
            else
            {
                if (TestCompleted != null)
                    TestCompleted(false);

            }

            transform.localScale = Vector3.zero;
        }
    }
}
