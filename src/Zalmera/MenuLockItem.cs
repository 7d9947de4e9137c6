/*
 * Holds a menu item's lock state and persists it in PlayerPrefs under the GameObject's name, with
 * 0 meaning locked and 1 unlocked. Awake seeds that key from the Inspector value only when none
 * exists and then loads it. Start registers the item with GameManager, whose lockedItems list the
 * static SetLockState and ResetToDefault walk. Static helpers read, check and deduct the hearts,
 * stars and IAP counters kept on GameManager, saving after each deduction.
 */
using UnityEngine;
using System;

namespace Zalmera
{
	public class MenuLockItem : MonoBehaviour
	{
		public enum CurrencyType : byte{
			Stars,
			Hearts,
			Iap
		}


		public CurrencyType currency;
		public bool IsLocked;
		public int Price;

		public Action<bool> onStateChanged; 

		public float SecondaryPrice = 1.9f;
		/// <summary>
		/// The Inspector value of IsLocked, captured in Awake before the saved state overrides it;
		/// ResetToDefault restores it.
		/// </summary>
		private bool Default;

		/// <summary>
		/// Returns whether the counter for type holds at least Ammount, deducting and saving only
		/// when Substract is true and the check passes. Example: Hearts 5, Ammount 3, Substract
		/// true leaves Hearts at 2 and returns true; Ammount 6 returns false and changes nothing.
		/// </summary>
		public static bool CheckIfCurrencyIsEnough(CurrencyType type , int Ammount , bool Substract)
		{

			switch(type){
			case CurrencyType.Hearts:
				if (GameManager.Instance.HeartsCollected >= Ammount)
				{
					if (Substract)
					{
						GameManager.Instance.HeartsCollected -= Ammount;
						SaveManager.Instance.SaveGame();
				    }
					return true;
				}
				else
					return false;

			case CurrencyType.Iap:
				if (GameManager.Instance.IAPCollected >= Ammount)
				{
						if (Substract)
						{
							GameManager.Instance.IAPCollected -= Ammount;
							SaveManager.Instance.SaveGame();
						}
						return true;
				}
				else
					return false;
			case CurrencyType.Stars:
				if (GameManager.Instance.StarsColected >= Ammount)
				{
					if (Substract)
					{
						GameManager.Instance.StarsColected -= Ammount;
						SaveManager.Instance.SaveGame();
					}
                    return true;
				}
				else
					return false;

			default:
                return false;
			}

	
		}

		public static int GetCurrency(CurrencyType type){

			switch(type){
			case CurrencyType.Hearts:
				return GameManager.Instance.HeartsCollected;

			case CurrencyType.Iap:
				return GameManager.Instance.IAPCollected;

			case CurrencyType.Stars:
				return GameManager.Instance.StarsColected;

			default:
                return 0;
			}

		}

		public void UpdateStatus()
		{
			// Items that share a GameObject name share one stored lock state.
			if (PlayerPrefs.HasKey(gameObject.name))
			{
				int lockstate = PlayerPrefs.GetInt(gameObject.name);
				// A stored 0 means locked; any other value means unlocked.
				if (lockstate == 0)
					IsLocked = true;
				else
					IsLocked = false;
			}
		}

		public void ResetToDefault()
		{
			// Resets every registered item, not just this one, without raising state-change
			// events.
			foreach (MenuLockItem itm in GameManager.Instance.lockedItems)
			{
				itm.IsLocked = itm.Default;
				if (itm.IsLocked)
					PlayerPrefs.SetInt(itm.gameObject.name, 0);
				else
					PlayerPrefs.SetInt(itm.gameObject.name, 1);

				PlayerPrefs.Save();
			}
		}

		void Awake()
		{
			Default = IsLocked;
			// Seeding only a missing key lets a previously saved state win over the Inspector
			// value.
			if (!PlayerPrefs.HasKey(gameObject.name))
			{
				if (IsLocked)
					PlayerPrefs.SetInt(gameObject.name, 0);
				else
					PlayerPrefs.SetInt(gameObject.name, 1);

				PlayerPrefs.Save();
			}

			UpdateStatus();
		}

		void Start()
		{
			GameManager.Instance.AddLockItem(this);
		}

		public void SetLockState(bool LockItem)
		{
			IsLocked = LockItem;

			if (IsLocked)
				PlayerPrefs.SetInt(gameObject.name, 0);
			else
				PlayerPrefs.SetInt(gameObject.name, 1);

			PlayerPrefs.Save();

			// Listeners get the new state after it is saved, then the global lock-state event
			// fires for this GameObject.
			if (onStateChanged != null)
				onStateChanged(LockItem);

			EventsManager.Instance.TriggerOnItemLockStateChanged(gameObject);
		}

		public static void SetLockState(GameObject obj , bool LockItem)
		{
			foreach(MenuLockItem itm in GameManager.Instance.lockedItems)
			{
				// Matches by name and updates only the first matching registered item.
				if (itm.name == obj.name)
				{
					itm.IsLocked = LockItem;

					if (itm.IsLocked)
						PlayerPrefs.SetInt(itm.gameObject.name, 0);
					else
						PlayerPrefs.SetInt(itm.gameObject.name, 1);

					PlayerPrefs.Save();

					if (itm.onStateChanged != null)
						itm.onStateChanged(LockItem);

					EventsManager.Instance.TriggerOnItemLockStateChanged(obj);
					break;
				}
			}
		}

	}
}
