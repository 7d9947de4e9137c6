/*
 * Promo API target modes (Local, Debug, Release); Unknown is zero, the default.
 */
namespace NorvoRa
{
    using UnityEngine;

    public enum PromoAPIMode
    {
        Unknown = 0,
        Local,
        Debug,
        Release,
    }
}
