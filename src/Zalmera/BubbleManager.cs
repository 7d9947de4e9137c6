/*
 * Hands out the gifts. objects lists the gift items still to give; a gift's ID is its place in the
 * list set in the scene, and the IDs given are kept in GameManager.UnlockedItemsID (saved). Begin
 * takes the given ones out of objects and puts them back in the scene. Each gift handed out comes
 * wrapped: a gift with a GiftPlace is brought there, any other is put into the gift box for the
 * player to unwrap (WrappedGift).
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
	public class BubbleManager : MonoBehaviour
	{
		public static BubbleManager Instance;

		public List<GameObject> objects = new List<GameObject>();
		public bool giftsLoaded;
		public GameObject Particles;
		public WrappedGift wrappedGift;
		public GiftBox giftBox;

		private List<GameObject> gifts;

		void Awake()
		{
			Instance = this;
		}

		GiftPlace FindPlace(GameObject gift)
		{
			return GameManager.Instance.Places.Find(p => p.ob == gift);
		}

		public void Begin()
		{
			gifts = new List<GameObject>(objects);
			foreach (int id in GameManager.Instance.UnlockedItemsID)
			{
				GameObject gift = gifts[id];
				GiftPlace place = FindPlace(gift);
				objects.Remove(gift);
				if (place != null)
					place.Unlocked(gift);
				else
					gift.SetActive(true);
			}
			giftsLoaded = true;
		}

		// Called once the hearts bar is full: seven hearts buy the next gift.
		public void Generate()
		{
			if (objects.Count == 0)
				return;
			GameManager.Instance.HeartsCollected -= 7;
			GetOneGift(Giftbar.Instance.transform);
		}

		public void GetOneGift(Transform from)
		{
			if (objects.Count == 0)
				return;
			GameObject gift = objects[0];
			objects.RemoveAt(0);
			GameManager.Instance.UnlockedItemsID.Add(gifts.IndexOf(gift));
			SaveManager.Instance.SaveGame();

			Destroy(Instantiate(Particles, from.position, Quaternion.identity), 3f);
			WrappedGift wrapped = Instantiate(wrappedGift, from.position, Quaternion.identity);
			wrapped.original = gift;
			GiftPlace place = FindPlace(gift);
			if (place != null)
				place.Bring(wrapped.gameObject, gift);
			else
				giftBox.AddGift(new List<GameObject> { wrapped.gameObject });
		}
	}
}
