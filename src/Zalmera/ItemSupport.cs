/*
 * Each support adds itself to SnapToSupport.supports on Awake and removes itself on OnDestroy, so
 * snapping searches only live supports; the editor draws its start-end segment in blue.
 */
using UnityEngine;

namespace Zalmera
{
	public partial class ItemSupport : MonoBehaviour
	{
		public Transform start;
		public int start_order;
		public Transform end;
		public int end_order;
		public bool FlipOnSnap;
		
		void Awake()
		{
			SnapToSupport.supports.Add(this);
		}

		void OnDestroy()
		{
			SnapToSupport.supports.Remove(this);
		}
		
		void OnDrawGizmos()
		{
			if (start != null && end != null)
			{
				Gizmos.color = Color.blue;
				Gizmos.DrawLine(start.position, end.position);
				GUIStyle style = new GUIStyle();
				style.normal.textColor = Color.blue;
			}
		}
	}
}
