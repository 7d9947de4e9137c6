/*
 * One promoted game on the cross-promotion screen: the game of the list whose uniqueID it carries.
 * It shows itself with the game's name once it finds its game; a click selects it and opens the
 * parental gate, whose right answer calls OpenStoreLink.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
	public class UIIconCrossPromo : UIClickable
	{
		public Image image;
		public Text txtName;

		public bool CanBeUsed { get; set; }

		public bool Visibility
		{
			get { return image.enabled; }
			set
			{
				image.enabled = value;
				txtName.enabled = value;
			}
		}

		ParseManager.GameItem Game
		{
			get { return Singleton<ParseManager>.instance.GetGamesList.Find(g => g.uniqueID == uniqueID); }
		}

		void Start()
		{
			OnClick += HandleClick;
			if (Game != null)
			{
				txtName.text = Game.name;
				Visibility = true;
			}
		}

		void OnDestroy()
		{
			OnClick -= HandleClick;
		}

		void HandleClick()
		{
			UICanvasMainScene.Instance.SelectedItem = this;
			UICanvasMainScene.Instance.ShowScreen(UIScreen.Type.ParentalControl);
		}

		public void OpenStoreLink()
		{
			if (Game != null)
				Application.OpenURL(Game.link);
		}
	}
}
