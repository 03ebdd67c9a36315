/*
 * Encodes ASCII text as unpadded URL-safe Base64; for example "ab?" gives "YWI_".
 */
using System.Text;
using System;

namespace Solridex.InScribe;
public static class EncodeFactory
{
    public static string EncodeToBase64URL(string decodedString)
    {
        return Convert.ToBase64String(Encoding.ASCII.GetBytes(decodedString)).Replace('+', '-').Replace('/', '_').TrimEnd('=');
    }
}
