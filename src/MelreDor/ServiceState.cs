/*
 * Service load status values; Unknown is zero, the default of an unset field.
 */
namespace MelreDor
{
    using UnityEngine;

    public enum ServiceState
    {
        Unknown = 0,
        Loading,
        Complete,
        Error
    }
}
