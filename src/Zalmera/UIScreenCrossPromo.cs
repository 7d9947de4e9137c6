/*
 * The cross-promotion screen. Its icons sit under bottomContent; Reset frees and hides them all so
 * the next games list can reuse them. While it shows, the game's input is off.
 */
using UnityEngine;

namespace Zalmera
{
	public class UIScreenCrossPromo : UIScreen
	{
		public GameObject bottomContent;

		public void Reset()
		{
			foreach (UIIconCrossPromo icon in bottomContent.GetComponentsInChildren<UIIconCrossPromo>(true))
			{
				icon.CanBeUsed = true;
				icon.Visibility = false;
			}
		}

		public new void Show()
		{
			base.Show();
			InputManager.Instance.DisableForCrossPromo = true;
		}

		public new void Hide()
		{
			base.Hide();
			InputManager.Instance.DisableForCrossPromo = false;
		}
	}
}
