/*
 * Non-generic list view over another collection, returning the wrapped object through
 * UnderlyingCollection.
 */
namespace Newtonsoft.Json.Utilities {
    internal interface IWrappedCollection : System.Collections.IEnumerable, System.Collections.IList, System.Collections.ICollection
    {
      object UnderlyingCollection { get; }
    }
}
