/*
 * Shows or hides a screen by toggling its object active; Type lists two screen kinds.
 */
using UnityEngine;

namespace Zalmera
{
	public class UIScreen : MonoBehaviour
	{
		public enum Type
		{
			CrossPromo,
			ParentalControl
		}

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
