/*
 * Keeps a draggable object inside a walkable polygon for the current scene and tracks which marker
 * transform it is nearest. PickController drives it: Click picks the fallback position, each Drag
 * event tests the position against polygonArray in the lobby or polygonArray2 in the hallway,
 * saving it when inside and snapping back when outside, and Unclick freezes the rigidbody and
 * resets the search. distance persists between drag events, so the search spans a whole drag.
 */
using System;
using UnityEngine;

namespace Zalmera {
	[Serializable]
	public class Areas {
		public float baseX;
		public float baseY;
		public float limitL;
		public float limitR;
		public float limitB;
		public float limitT;
	}

    public class Carrier : MonoBehaviour
	{
		PickController pc;
		Vector3 move;
		public Areas[] areas;
		/// <summary>
		/// Position restored when a drag leaves the polygon; set on click and refreshed on every
		/// valid drag step.
		/// </summary>
		Vector3 oPos;
		/// <summary>
		/// Last in-polygon lobby position; Vector3.zero means none has been recorded.
		/// </summary>
		Vector3 lastorrect;

        public Vector2[] polygonArray;
        public Vector2[] polygonArray2;
        Vector2 boundsMin;
		
        // Use this for initialization
		void Start()
		{
			pc = GetComponent<PickController>();
			pc.OnMouseDrag += Drag;
			pc.OnMouseUp += Unclick;
			pc.OnMouseDown += Click;

			closePoint = points[0];
        }

		public Transform[] points;
		Transform closePoint;
		float distance;
		float tempDistance;
		void Unclick()
		{
			// Stop physics moving the released object, and zero distance so the next drag starts a
			// fresh nearest-point search.
			pc.RigidbodyObj.isKinematic = true;
			pc.RigidbodyObj.gravityScale = 0;
			distance = 0;
		}

		void Click()
		{
			// With no recorded lobby position, use the position at click time; a position recorded
			// exactly at the origin is treated the same.
			if (lastorrect == Vector3.zero)
			{
				oPos = transform.position;
			}
			else
			{
				oPos = lastorrect;
			}
		}

		float deltaX = 0, deltaY = 0;
		void Drag()
		{
			pc.onFreezeLayer = true;
			pc.SetSpritesSortingOrders(false);

            if (ScreenManager.Instance.SelectedScene == Scene.Type.Lobby)
            {

                move = new Vector3(deltaX, deltaY, transform.position.z);
                if (ContainsPoint(polygonArray, transform.position))
                {
                    print("TRUE");
                    oPos = transform.position;
                    lastorrect = oPos;

                    // The first marker tested only seeds distance; later ones replace closePoint
                    // when strictly closer. For distances 3, 1, 2 the first sets 3, the second
                    // becomes closePoint at 1, the third is skipped.
                    foreach (Transform t in points)
                    {
                        tempDistance = Vector3.Distance(t.position, transform.position);
                        if (distance == 0)
                        {
                            distance = tempDistance;
                        }
                        else if (tempDistance < distance)
                        {
                            distance = tempDistance;
                            closePoint = t;
                        }
                    }

                }
                else
                {
                    print("FALSE");
                    transform.position = oPos;
                }
            }
            ///hallway
            else if(ScreenManager.Instance.SelectedScene == Scene.Type.Hallway) {
                move = new Vector3(deltaX, deltaY, transform.position.z);
                if (ContainsPoint2(polygonArray2, transform.position))
                {
                    oPos = transform.position;

                    foreach (Transform t in points)
                    {
                        tempDistance = Vector3.Distance(t.position, transform.position);
                        if (distance == 0)
                        {
                            distance = tempDistance;
                        }
                        else if (tempDistance < distance)
                        {
                            distance = tempDistance;
                            closePoint = t;
                        }
                    }
                }
                else
                {
                    transform.position = oPos;
                }
            }
        }

        /// <summary>
        /// Even-odd test: toggles inside for each edge crossing the horizontal line through p to
        /// the right of p. For square (0,0),(2,0),(2,2),(0,2) and p=(1,1), only the edge at x=2
        /// counts, giving true. An empty array returns false.
        /// </summary>
        bool ContainsPoint(Vector2[] polyPoints, Vector2 p)
        {            
            var j = polyPoints.Length - 1;            
            var inside = false;            
            for (var i = 0; i < polyPoints.Length; j = i++)
            {
                // The half-open y test skips horizontal edges, so the division never has a zero
                // denominator.
                if (((polyPoints[i].y <= p.y) && (p.y < polyPoints[j].y)) || ((polyPoints[j].y <= p.y) && (p.y < polyPoints[i].y)))
                    if (p.x < (polyPoints[j].x - polyPoints[i].x) * (p.y - polyPoints[i].y) / (polyPoints[j].y - polyPoints[i].y) + polyPoints[i].x)
                    inside = !inside;                
            }
            return inside;
        }

        bool ContainsPoint2(Vector2[] polyPoints, Vector2 p)
        {
            var j = polyPoints.Length - 1;
            var inside = false;
            for (var i = 0; i < polyPoints.Length; j = i++)
            {
                if (((polyPoints[i].y <= p.y) && (p.y < polyPoints[j].y)) || ((polyPoints[j].y <= p.y) && (p.y < polyPoints[i].y)))
                    if (p.x < (polyPoints[j].x - polyPoints[i].x) * (p.y - polyPoints[i].y) / (polyPoints[j].y - polyPoints[i].y) + polyPoints[i].x)
                    inside = !inside;
            }
            return inside;
        }
        

        /// <summary>
        /// Outlines only the hallway polygon, closing it from the last vertex back to the first.
        /// </summary>
        void OnDrawGizmos()
        {

            Gizmos.color = Color.blue;
            for (int i = 0; i < polygonArray2.Length - 1; i++)
            {
                Gizmos.DrawLine(polygonArray2[i], polygonArray2[i + 1]);
            }
            Gizmos.DrawLine(polygonArray2[0], polygonArray2[polygonArray2.Length - 1]);

        }
    }
}
