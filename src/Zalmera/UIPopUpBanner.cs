/*
 * A popup whose Reset hides it by deactivating its object.
 */
using UnityEngine;

namespace Zalmera
{
	public class UIPopUpBanner : UIPopup
	{
		public void Reset()
		{
			Hide();
		}
	}
}
