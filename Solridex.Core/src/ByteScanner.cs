namespace Solridex.Core;

/// <summary>
/// Reads numbers from ASCII bytes, for parsers that walk a byte array with an offset.
/// </summary>
public static class ByteScanner
{
    /// <summary>
    /// Reads the run of decimal digits at <paramref name="offset"/> as an <see cref="int"/> and leaves
    /// <paramref name="offset"/> on the first byte after it. Throws when no digit stands there or the
    /// number overflows.
    /// </summary>
    public static int ScanInt32(ref byte[] bytes, ref int offset, ref int length)
    {
        var start = offset;
        var value = 0;
        while (offset < length && bytes[offset] >= (byte)'0' && bytes[offset] <= (byte)'9')
            value = checked(value * 10 + (bytes[offset++] - (byte)'0'));
        if (offset == start)
            throw new FormatException($"Expected a digit at position {start}");
        return value;
    }
}
