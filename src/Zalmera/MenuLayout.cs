/*
 * A bottom-menu panel. Show and Hide slide it Distance up from and back to where the scene placed
 * it (IsMoving while it slides). AddPrefab puts an object's picture into the panel's scroll part as
 * an item, side by side, the scroll part widening past its default width as items are added.
 * Pressing an item takes it out: its object comes back into the scene under the pointer, picked
 * up. Dragging elsewhere on the panel scrolls it sideways (LayoutDragged).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Zalmera
{
	[RequireComponent(typeof(RectTransform))]
	public class MenuLayout : MonoBehaviour, IPointerDownHandler, IDragHandler
	{
		public enum LayoutType : byte
		{
			CharactersLayout,
			ClothesLayout,
			GamesLayout
		}

		public LayoutType layoutType;
		public float Distance;
		public float Speed = 4f;
		public float itemWidth = 128f;
		public bool isHidden = true;

		public bool LayoutDragged { get; set; }
		public bool IsMoving { get; private set; }

		public bool IsVisible
		{
			get { return !isHidden; }
		}

		private RectTransform rect;
		private MenuLayoutScroll scroll;
		private Vector2 hiddenPosition;
		private float width;
		private bool takingOut;
		// object -> its item in the panel
		private Dictionary<GameObject, GameObject> items = new Dictionary<GameObject, GameObject>();

		void Awake()
		{
			rect = GetComponent<RectTransform>();
			scroll = GetComponentInChildren<MenuLayoutScroll>();
			hiddenPosition = rect.anchoredPosition;
		}

		public void Show()
		{
			isHidden = false;
			StopAllCoroutines();
			StartCoroutine(Slide(hiddenPosition + new Vector2(0, Distance)));
		}

		public void Hide()
		{
			isHidden = true;
			StopAllCoroutines();
			StartCoroutine(Slide(hiddenPosition));
		}

		IEnumerator Slide(Vector2 target)
		{
			IsMoving = true;
			Vector2 start = rect.anchoredPosition;
			float progress = 0f;
			while (progress < 1f)
			{
				progress = Mathf.Min(progress + Speed * Time.deltaTime, 1f);
				rect.anchoredPosition = Vector2.Lerp(start, target, progress);
				yield return null;
			}
			IsMoving = false;
		}

		public void SetWidth(float width)
		{
			this.width = width;
			scroll.SetDefaultWidth(width);
			Arrange();
		}

		public bool ItemExists(GameObject obj)
		{
			return items.ContainsKey(obj);
		}

		// A new item goes last, or first when atEnd is false (an object dropped on the panel).
		public void AddPrefab(RenderTexture texture, GameObject obj, bool atEnd, bool wasDropped)
		{
			GameObject item = new GameObject(obj.name, typeof(RectTransform), typeof(RawImage));
			item.transform.SetParent(scroll.transform, false);
			item.GetComponent<RawImage>().texture = texture;
			item.GetComponent<RectTransform>().sizeDelta = new Vector2(itemWidth, itemWidth * texture.height / texture.width);
			if (!atEnd)
				item.transform.SetAsFirstSibling();
			items.Add(obj, item);
			Arrange();
		}

		public void Remove(GameObject obj)
		{
			GameObject item;
			if (items.TryGetValue(obj, out item))
			{
				items.Remove(obj);
				Destroy(item);
				obj.SetActive(true);
				Arrange();
			}
		}

		void Arrange()
		{
			if (items.Count * itemWidth > width)
				scroll.SetWidth(items.Count * itemWidth);
			else
				scroll.SetDefaultWidth();

			float left = -scroll.rect.sizeDelta.x / 2;
			int i = 0;
			foreach (Transform child in scroll.transform)
			{
				if (items.ContainsValue(child.gameObject))
					child.GetComponent<RectTransform>().anchoredPosition = new Vector2(left + (i++ + 0.5f) * itemWidth, 0);
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			takingOut = false;
			foreach (KeyValuePair<GameObject, GameObject> pair in items)
			{
				if (pair.Value == eventData.pointerCurrentRaycast.gameObject)
				{
					takingOut = true;
					TakeOut(pair.Key);
					return;
				}
			}
		}

		void TakeOut(GameObject obj)
		{
			Remove(obj);
			Vector3 pointer = InputManager.Instance.GetMousePosition;
			obj.transform.position = new Vector3(pointer.x, pointer.y, obj.transform.position.z);
			InputManager.Instance.TopMost = obj.GetComponent<PickController>();
			InputManager.Instance.TopMost.MouseDown();
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (takingOut)
				return;
			LayoutDragged = true;
			scroll.rect.anchoredPosition += new Vector2(eventData.delta.x, 0);
		}
	}
}
