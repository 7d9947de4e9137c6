/*
 * Distribution platforms and stores the app can target; Unknown is zero, the default when unset.
 */
namespace NorvoRa
{
    using UnityEngine;

    public enum Platform
    {
        Unknown = 0,

        /// <summary>
        /// Later members are numbered in order from one, so inserting one shifts every following
        /// number.
        /// </summary>
        iOS,
        GooglePlay,
        Kindle,
        KindleFreeTime,
        AmazonTeal,
        SmartEducation,
        Leapfrog,
        Putao,
        Thales,
        WindowsStore,
        WindowsPhone,
        Bemobi,
        Fingerprint,
        Ziosk,
        Panasonic,
        SamsungStore,
        Vanilla,
        Timwe,
        Appland,
        Renxo,
        Hatch,
        Nextbook,
        Turkcell
    }
}
