/*
 * Analytics modes; Unknown is zero, so an unset value reads Unknown rather than Debug.
 */
namespace NorvoRa
{
    using UnityEngine;

    public enum AnalyticsMode
    {
        Unknown = 0,
        Debug,
        Release
    }
}
