/*
 * Shows its math board whenever the screen itself is shown, so every opening starts with a freshly
 * drawn sum.
 */
using UnityEngine;

namespace Zalmera
{ 
    public class UIScreenParentalControl : UIScreen
    {
		public UIMathBoard mathBoard;
        
        public void Reset()
        {
            Hide();
        }

        public new void Show()
		{
			base.Show();
			mathBoard.Show ();
        }

        public void Close()
        {
			Hide();
        }

    }
}
