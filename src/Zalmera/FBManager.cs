/*
 * Keeps the app's link to Facebook: Analytics logs app events (ScreenManager logs each area it
 * goes to).
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace Zalmera
{
	public class FBManager : MonoBehaviour
	{
		public static FBManager Instance;

		public AppEvents Analytics = new AppEvents();

		void Awake()
		{
			Instance = this;
		}

		public class AppEvents
		{
			public void LogNewEvent(string name, Dictionary<string, object> parameters)
			{
				FB.LogAppEvent(name, null, parameters);
			}
		}
	}
}
