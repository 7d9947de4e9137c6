/*
 * Opens the cross-promotion screen on the main canvas when clicked, and unsubscribes when
 * destroyed.
 */
using UnityEngine;

namespace Zalmera
{
	public class UIButtonCrossPromoInGame : UIClickable {

		// Use this for initialization
		void Start () {
			this.OnClick += HandleClick;
		}

		void OnDestroy()
		{
			this.OnClick -= HandleClick;
		}

		void HandleClick ()
		{
			UICanvasMainScene.Instance.ShowScreen (UIScreen.Type.CrossPromo);
		}
	}
}
