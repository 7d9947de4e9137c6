/*
 * Keeps a RectTransform centered horizontally and stretched vertically, and lets callers store and
 * reapply a default width.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    [RequireComponent(typeof(RectTransform))]
    public class MenuLayoutScroll : MonoBehaviour
    {
        [HideInInspector]
        public RectTransform rect;

		private float DefaultWidth;

		void Awake()
		{
			Help.FillComponent<RectTransform>(gameObject, ref rect, Help.Fill.Default);
			rect.anchorMin = new Vector2(0.5f, 0);
			rect.anchorMax = new Vector2(0.5f, 1);
		}

		/// <summary>
		/// A nonzero width only stores it; zero or no argument applies the stored width, which
		/// stays 0 until one is stored.
		/// </summary>
		public void SetDefaultWidth(float width = 0){
			if(width != 0)
				DefaultWidth = width;
			else
				SetWidth(DefaultWidth);
		}

		public void SetWidth(float width){
			// A height delta of 0 makes the height match the vertical anchor span.
			rect.sizeDelta = new Vector2(width, 0);
		}
    }
}
