// Stand-in for the phone OS: Windows.Foundation.Collections types the code uses.
using System.Collections.Generic;

namespace Windows.Foundation.Collections
{
    public interface IPropertySet : IDictionary<string, object> { }
}
