/*
 * Returns a point's 2D distance to the segment from start to end and sets closest to the nearest
 * point on that segment. The projection is clamped, so points past either end snap to that end,
 * and closest keeps the point's z.
 */
using UnityEngine;

namespace Zalmera
{
	public partial class ItemSupport
	{
		public float FindDistanceToSegment (Vector3 point, ref Vector3 closest)
		{
			Vector2 a = start.position;
			Vector2 ab = (Vector2)end.position - a;
			float t = Mathf.Clamp01 (Vector2.Dot ((Vector2)point - a, ab) / ab.sqrMagnitude);
			Vector2 onSegment = a + ab * t;
			closest = new Vector3 (onSegment.x, onSegment.y, point.z);
			return Vector2.Distance (point, onSegment);
		}
	}
}
