// Stands in for the Unity engine's RectTransform: a Transform whose local position is laid out from anchors, pivot,
// size and anchored position inside the parent's rect. Changing the layout of a rect keeps the anchored positions of it
// and of the rects below it, as the engine's layout does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 min = new Vector2(0.5f, 0.5f);
        Vector2 max = new Vector2(0.5f, 0.5f);
        Vector2 piv = new Vector2(0.5f, 0.5f);
        Vector2 delta = new Vector2(100, 100);

        static Vector2 Lerp(Vector2 a, Vector2 b, Vector2 t)
        {
            return new Vector2(a.x + (b.x - a.x) * t.x, a.y + (b.y - a.y) * t.y);
        }

        Rect ParentRect
        {
            get
            {
                RectTransform p = m_Parent as RectTransform;
                return p != null ? p.rect : new Rect(0, 0, 0, 0);
            }
        }

        // The point in the parent's rect that the anchored position is measured from.
        Vector2 Reference
        {
            get
            {
                Rect pr = ParentRect;
                return pr.position + Vector2.Scale(pr.size, Lerp(min, max, piv));
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = Vector2.Scale(ParentRect.size, max - min) + delta;
                return new Rect(-piv.x * size.x, -piv.y * size.y, size.x, size.y);
            }
        }

        public Vector2 anchoredPosition
        {
            get { return (Vector2)m_LocalPosition - Reference; }
            set
            {
                Vector2 r = Reference;
                m_LocalPosition = new Vector3(r.x + value.x, r.y + value.y, m_LocalPosition.z);
            }
        }

        public Vector2 anchorMin { get { return min; } set { Relayout(() => min = value); } }
        public Vector2 anchorMax { get { return max; } set { Relayout(() => max = value); } }
        public Vector2 pivot { get { return piv; } set { Relayout(() => piv = value); } }
        public Vector2 sizeDelta { get { return delta; } set { Relayout(() => delta = value); } }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(delta, piv); }
            set
            {
                Vector2 offset = value - offsetMin;
                Vector2 ap = anchoredPosition;
                Relayout(() => delta -= offset);
                anchoredPosition = ap + Vector2.Scale(offset, Vector2.one - piv);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(delta, Vector2.one - piv); }
            set
            {
                Vector2 offset = value - offsetMax;
                Vector2 ap = anchoredPosition;
                Relayout(() => delta += offset);
                anchoredPosition = ap + Vector2.Scale(offset, piv);
            }
        }

        // Corners in world space: bottom left, top left, top right, bottom right.
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            // A null or shorter array throws here, unlike Unity, which logs an error and returns
            // without filling it.
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0));
        }

        internal void Relayout(Action change)
        {
            List<KeyValuePair<RectTransform, Vector2>> kept = new List<KeyValuePair<RectTransform, Vector2>>();
            Keep(this, kept);
            change();
            foreach (KeyValuePair<RectTransform, Vector2> k in kept)
            {
                k.Key.anchoredPosition = k.Value;
            }
        }

        static void Keep(RectTransform t, List<KeyValuePair<RectTransform, Vector2>> kept)
        {
            kept.Add(new KeyValuePair<RectTransform, Vector2>(t, t.anchoredPosition));
            foreach (Transform c in t.m_Children)
            {
                if (c is RectTransform rt)
                {
                    Keep(rt, kept);
                }
            }
        }
    }
}
