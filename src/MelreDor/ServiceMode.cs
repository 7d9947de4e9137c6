/*
 * Service target modes (Local, Debug, Release); Unknown is zero, the default.
 */
namespace MelreDor
{
    using UnityEngine;

    public enum ServiceMode
    {
        Unknown = 0,
        Local,
        Debug,
        Release
    }
}
