/*
 * Non-generic list view whose UnderlyingList property returns the wrapped object.
 */
namespace Newtonsoft.Json.Utilities
{
    internal interface IWrappedList : System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable
    {
        object UnderlyingList { get; }
    }
}
