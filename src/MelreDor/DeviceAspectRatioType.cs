/*
 * Classifies a screen's shape; Normal is first, so it is zero and the default.
 */
namespace MelreDor
{
    using UnityEngine;

    public enum DeviceAspectRatioType
    {
        Normal,
        ExtraTall,
        ExtraWide
    }
}
