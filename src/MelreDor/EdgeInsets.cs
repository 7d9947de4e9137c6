/*
 * Four float insets, one per side; the constructor takes them in the order left, right, bottom,
 * top, which is not clockwise.
 */
namespace MelreDor
{
    public struct EdgeInsets
    {
        public float Left;
        public float Right;
        public float Bottom;
        public float Top;

        public EdgeInsets(float left, float right, float bottom, float top)
        {
            Left = left;
            Right = right;
            Bottom = bottom;
            Top = top;
        }
    }
}
