/*
 * Controller lifecycle states; Unknown is zero, so an unset field reads Unknown.
 */
namespace MelreDor
{
    using UnityEngine;

    public enum ControllerState
    {
        Unknown = 0,
        Starting,
        Started,
        Visible,
        SansPromoVisible,
        Hidden
    }
}
