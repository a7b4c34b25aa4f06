// Stand-in for the phone OS: Windows.Foundation types the code uses.
using System.Collections.Generic;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Foundation.Collections
{
    public interface IPropertySet : IDictionary<string, object> { }

    /// <summary>The key/value set that the app and its background task send to each other.</summary>
    public sealed class ValueSet : Dictionary<string, object>, IPropertySet { }
}
