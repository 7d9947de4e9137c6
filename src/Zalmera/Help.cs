/*
 * Fills a component reference from the given object only when the reference is still null; the
 * fill argument is ignored.
 */
using UnityEngine;

namespace Zalmera
{
	public static class Help
	{
		public enum Fill { Default }

		public static void FillComponent<T> (GameObject gameObject, ref T component, Fill fill = Fill.Default) where T : Component
		{
			if (component == null)
				component = gameObject.GetComponent<T> ();
		}
	}
}
