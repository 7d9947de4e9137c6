/*
 * Gives the camera's view edges and corners in world space, taken at the near clip plane. Other
 * scripts reach them through a static instance set in Awake.
 */
using UnityEngine;

namespace Zalmera
{
	[RequireComponent(typeof(Camera))]
	public class Camera2D : MonoBehaviour
	{
		public static Camera2D Instance;

		private Camera cam;

		/// <summary>
		/// The world-space width of the view, taken as the x gap between the two top corners.
		/// </summary>
		public float Width { get { return TopRight.x - TopLeft.x; } }

		public Vector3 TopLeft { get { return ViewCorner (0f, 1f); } }
		public Vector3 TopRight { get { return ViewCorner (1f, 1f); } }
		public Vector3 BottomLeft { get { return ViewCorner (0f, 0f); } }
		public Vector3 BottomRight { get { return ViewCorner (1f, 0f); } }
		public Vector3 MiddleLeft { get { return ViewCorner (0f, 0.5f); } }
		public Vector3 MiddleRight { get { return ViewCorner (1f, 0.5f); } }

		void Awake ()
		{
			Instance = this;
			cam = GetComponent<Camera> ();
		}

		private Vector3 ViewCorner (float x, float y)
		{
			return cam.ViewportToWorldPoint (new Vector3 (x, y, cam.nearClipPlane));
		}
	}
}
