/*
 * Static helpers: the mouse position in world and viewport space through Camera.main, the device
 * identifier, recursive collection of child components, 2D raycasts, comma splitting, linear
 * remapping, Base64-wrapped DataContract serialization and an exclusive range test.
 */
using UnityEngine;
using System;
using Zalmera;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace Zalmera
{
	public static class Utilities
	{
		public static Vector2 MousePosition { get { return Camera.main.ScreenToWorldPoint(Input.mousePosition);}}
		public static Vector2 MousePositionViewport { get { return Camera.main.ScreenToViewportPoint(Input.mousePosition); } }
		public static string GetUDID
		{
			get{
				Debug.Log("### DEVICE ID: " + SystemInfo.deviceUniqueIdentifier);
				return SystemInfo.deviceUniqueIdentifier;
			}
		}

		/// <summary>
		/// Depth-first: each child's descendants are listed before the child itself, and the root's
		/// own component is not included. Example: root, then A, then B gives [B, A].
		/// </summary>
		public static List<T> GetChildsComponents<T>(Transform transformForSearch) where T : Component
		{
			List<T> list = new List<T>();
			foreach (Transform child in transformForSearch)
			{
				list.AddRange(GetChildsComponents<T>(child));
				T newComp = child.gameObject.GetComponent<T>();
				if (newComp != null)
				{
					list.Add(newComp);
				}
			}
			return list;
		}

		/// <summary>
		/// A zero direction makes the cast a test at the mouse point itself.
		/// </summary>
		public static RaycastHit2D Ray2D(LayerMask layer)
		{
			return Physics2D.Raycast(MousePosition, Vector2.zero, Mathf.Infinity, layer);
		}

		public static RaycastHit2D Ray2DCustom(LayerMask layer , Vector3 position)
		{
			return Physics2D.Raycast(position, Vector2.zero, Mathf.Infinity, layer);
		}

		/// <summary>
		/// The Down and Up casts run from position with unlimited distance along the given
		/// direction.
		/// </summary>
		public static RaycastHit2D Ray2DCustomDown(LayerMask layer, Vector3 position)
		{
			return Physics2D.Raycast(position, Vector2.down, Mathf.Infinity, layer);
		}

		public static RaycastHit2D Ray2DCustomUp(LayerMask layer, Vector3 position)
		{
			return Physics2D.Raycast(position, Vector2.up, Mathf.Infinity, layer);
		}

		public static RaycastHit2D[] Ray2DAll(LayerMask layer)
		{
			return Physics2D.RaycastAll(MousePosition, Vector2.zero, Mathf.Infinity, layer);
		}

		public static RaycastHit2D[] Ray2DAllCustom(LayerMask layer, Vector3 position)
		{
			return Physics2D.RaycastAll(position, Vector2.zero, Mathf.Infinity, layer);
		}

		/// <summary>
		/// Empty entries are kept: "a,,b" yields three strings.
		/// </summary>
		public static string[] SplitStringComma(string text)
		{
			return text.Split(',');
		}

		public static List<string> SplitStringToList(string text)
		{
			List<string> list = new List<string>();
			foreach (string _x in text.Split(','))
			{
				list.Add(_x);
			}
			return list;
		}

		/// <summary>
		/// Example: 5 mapped from 0..10 to 100..200 gives 100 + 5 * 100 / 10 = 150. Equal fromMin
		/// and fromMax divide by zero.
		/// </summary>
		public static float RemapInterval(float value, float fromMin, float fromMax, float toMin, float toMax)
		{
			return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
		}

		/// <summary>
		/// Writes the DataContract XML to memory and returns its bytes as Base64; DeserializeObject
		/// reverses this. Invalid Base64 input throws a FormatException.
		/// </summary>
		public static string SerializeObject<T>(T objectToSerialize)
		{
			DataContractSerializer serializer = new DataContractSerializer(typeof(T));
			MemoryStream memoryStream = new MemoryStream();
			try
			{
				serializer.WriteObject(memoryStream, objectToSerialize);
				memoryStream.Position = 0;
				return Convert.ToBase64String(memoryStream.ToArray());
			}
			finally
			{
				memoryStream.Close();
			}
		}

		public static T DeserializeObject<T>(string str)
		{
			DataContractSerializer serializer = new DataContractSerializer(typeof(T));
			byte[] bytes = Convert.FromBase64String(str);
			MemoryStream memoryStream = new MemoryStream(bytes);
			try
			{
				return (T)serializer.ReadObject(memoryStream);
			}
			finally
			{
				memoryStream.Close();
			}
		}

		/// <summary>
		/// Both limits are excluded, so IsInRange(0, 0, 1) is false.
		/// </summary>
		public static bool IsInRange(float val, float minLimit, float maxLimit)
		{
			if (val > minLimit && val < maxLimit)
			{
				return true;
			}
			return false;
		}
	}
}
