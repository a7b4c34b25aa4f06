using System;

namespace JalleVik.Api.ApiHelper
{
    /// <summary>
    /// Enum representing the kind of network connection in use.
    /// </summary>
    public enum NetworkType
    {
        /// <summary>
        /// Only two kinds exist, so code branching on this type has no value for no connection.
        /// </summary>
        Mobile,
        WiFi
    }


}
