using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Add this component, to UI element to override the Sprite SortOrder. 
    /// </summary>
    public class OverriderSortOrder : MonoBehaviour
    {
        public enum sortNameType { S_PICK, Default, S_ACTIVE, S_DRAG, S_LIGHT, S_UI, S_OVERUI }
        public int sortingOrder;
        public int orderOffset;
        public sortNameType sortingLayerName;
    }
}
