/*
 * Video scaling modes numbered from one (AspectFit 1, AspectFill 2, Fill 3), so zero matches none.
 */
using UnityEngine;

namespace MelreDor
{
    public enum VideoAspectMode
    {
        AspectFit = 1,
        AspectFill,
        Fill
    }
}
