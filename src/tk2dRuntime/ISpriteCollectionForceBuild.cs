// ----------------------------------
// SpriteCollection module interfaces
// ----------------------------------

namespace tk2dRuntime
{
    /// <summary>
    /// Optional interface for custom Sprite modules.
    /// </summary>
    public interface ISpriteCollectionForceBuild
    {
        /// <summary>
        /// Returns true if any SpriteCollectionData object is being used by this module.
        /// </summary>
        bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);

        /// <summary>
        /// Rebuilds all properties for the module.
        /// </summary>
        void ForceBuild();
    }
}
