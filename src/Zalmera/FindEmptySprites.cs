/*
 * Scans once at Start for this object's active SpriteRenderers, including its own and its
 * children's, and collects those with no sprite assigned into the public sr list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
    public class FindEmptySprites : MonoBehaviour
    {
        public List<SpriteRenderer> sr;

        void Start()
        {
            // Start replaces any list set in the Inspector, so sr holds only this scan's results.
            sr = new List<SpriteRenderer>();

            SpriteRenderer[] objs = GetComponentsInChildren<SpriteRenderer>();

            foreach(SpriteRenderer rend in objs)
            {
                if(rend.sprite == null)
                    sr.Add(rend);
            }

        }
    }
}
