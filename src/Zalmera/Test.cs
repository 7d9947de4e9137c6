/*
 * Hides this object while a movable object is picked and shows it on release, and offers methods
 * that add or remove one heart, star or IAP unit, saving after each change.
 */
using UnityEngine;

namespace Zalmera
{
	public class Test : MonoBehaviour 
	{

		void Picked(PickController pc)
		{
			// Objects with disableMove set leave it visible; any release shows it again.
			if (!pc.disableMove)
				this.gameObject.SetActive(false);
		}

		void Dropped(PickController pc)
		{
			this.gameObject.SetActive(true);
		}

		void Start()
		{
			EventsManager.Instance.OnCurrentPickedObj += Picked;
			EventsManager.Instance.OnCurrentReleasedObj += Dropped;
		}

		public void AddHeart()
		{
			GameManager.Instance.HeartsCollected++;
			SaveManager.Instance.SaveGame();
		}

		public void AddStar()
		{
			GameManager.Instance.StarsColected++;
			SaveManager.Instance.SaveGame();
			// Star and IAP changes also refresh the menu's counter display; heart changes only
			// save.
			MenuCanvas.Instance.UpdateStarsAmmount();
		}

		public void AddIap()
		{
			GameManager.Instance.IAPCollected++;
			SaveManager.Instance.SaveGame();
			MenuCanvas.Instance.UpdateStarsAmmount();
		}

		public void DecreaseHeart()
		{
			// Decreases by one without checking the current count.
			GameManager.Instance.HeartsCollected--;
			SaveManager.Instance.SaveGame();
		}

		public void DecreaseStar()
		{
			GameManager.Instance.StarsColected--;
			SaveManager.Instance.SaveGame();
			MenuCanvas.Instance.UpdateStarsAmmount();
		}

		public void DecreaseIap()
		{
			GameManager.Instance.IAPCollected--;
			SaveManager.Instance.SaveGame();
			MenuCanvas.Instance.UpdateStarsAmmount();
		}
	}
}
