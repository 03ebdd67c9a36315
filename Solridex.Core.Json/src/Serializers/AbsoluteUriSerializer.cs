using System;
using Solridex.Core.Injections;

namespace Solridex.Core.Json.Serializers
{
    /// <summary>
    /// Represents an IJsonSerializer for serializing absolute Uri values from JSON strings.
    /// </summary>
    public static class AbsoluteUriSerializer
    {
        /// <summary>
        /// An instance of the AbsoluteUriSerializer.
        /// </summary>
        public static IJsonSerializer<Uri> Instance = new StringInjectionSerializer<Uri>(AbsoluteUriToString.Instance);
    }
}
