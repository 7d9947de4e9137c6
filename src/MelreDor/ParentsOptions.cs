/*
 * Holds inspector-set settings for the parents link: an app URL, a browser URL and an enabled flag
 * that defaults to on.
 */
using UnityEngine;
using NorvoRa;

namespace MelreDor {
	public class ParentsOptions : MonoBehaviour {
		
		[SerializeField]
		public string AppUrl;
		[SerializeField]
		public string BrowserUrl;
		[SerializeField]
		public bool IsEnabled = true;
		

		public ParentsOptions() {
		}
		
		private void Reset() {
		}
	}
}
