/*
 * Shows or hides a popup by activating or deactivating its object.
 */
using UnityEngine;

namespace Zalmera
{
	public class UIPopup : MonoBehaviour
	{
		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
