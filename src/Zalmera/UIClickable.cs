/*
 * Relays a UI pointer click to OnClick, then to OnClickThis with the clicked component, each only
 * when it has subscribers.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Zalmera
{
	public class UIClickable : MonoBehaviour, IPointerClickHandler
	{
		public string uniqueID;

		public event Action OnClick;
		public event Action<UIClickable> OnClickThis;

		public void OnPointerClick(PointerEventData eventData)
		{
			if (OnClick != null)
				OnClick();
			if (OnClickThis != null)
				OnClickThis(this);
		}
	}
}
