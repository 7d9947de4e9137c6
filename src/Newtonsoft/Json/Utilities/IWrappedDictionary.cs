/*
 * Non-generic dictionary view whose UnderlyingDictionary property returns the object being
 * wrapped.
 */
namespace Newtonsoft.Json.Utilities {
    internal interface IWrappedDictionary : System.Collections.IDictionary, System.Collections.IEnumerable, System.Collections.ICollection
    {
      object UnderlyingDictionary { get; }
    }
}
