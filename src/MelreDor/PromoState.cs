/*
 * Promo load status values; Unknown is zero, the default of an unset field.
 */
namespace MelreDor
{
    using UnityEngine;

    public enum PromoState
    {
        Unknown = 0,
        Loading,
        Complete,
        Error
    }
}
