/*
 * Holds a shared Uri serializer built by wrapping AbsoluteUriToString.Instance in a
 * StringInjectionSerializer.
 */
using System;
using Solridex.Core.Injections;

namespace Solridex.Core.Json.Serializers
{

public static class AbsoluteUriSerializer
{
    public static IJsonSerializer<Uri?> Instance = new StringInjectionSerializer<Uri?>(AbsoluteUriToString.Instance);
}

}
