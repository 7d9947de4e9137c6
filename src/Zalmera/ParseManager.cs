/*
 * Asks the cross-promotion backend for the games list at gamesListUrl (set on the object the scene
 * holds) and reports the outcome through OnCompleteAllRequests. Each game gets the uniqueID of the
 * icon that shows it: GetGameItemNamePrefix plus its place in the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Zalmera
{
	public class ParseManager : Singleton<ParseManager>
	{
		public enum RequestResult
		{
			Success,
			Failure
		}

		[Serializable]
		public class GameItem
		{
			public string uniqueID;
			public string name;
			public string link;
		}

		public string gamesListUrl;

		public event Action<RequestResult> OnCompleteAllRequests;

		private List<GameItem> gamesList = new List<GameItem>();

		public List<GameItem> GetGamesList
		{
			get { return gamesList; }
		}

		public string GetGameItemNamePrefix
		{
			get { return "CrossPromoGame_"; }
		}

		public void Initialize()
		{
			StartCoroutine(YRequestGamesList());
		}

		IEnumerator YRequestGamesList()
		{
			WWW www = new WWW(gamesListUrl);
			yield return www;

			RequestResult result = RequestResult.Failure;
			if (string.IsNullOrEmpty(www.error))
			{
				gamesList = JsonConvert.DeserializeObject<List<GameItem>>(www.text);
				for (int i = 0; i < gamesList.Count; i++)
					gamesList[i].uniqueID = GetGameItemNamePrefix + i;
				result = RequestResult.Success;
			}

			if (OnCompleteAllRequests != null)
				OnCompleteAllRequests(result);
		}
	}
}
