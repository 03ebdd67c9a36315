/*
 * Returns the raw payload for each kind of header data through the visitor pattern. Every case
 * unwraps its Data property except names, which return the whole NameData object.
 */
using System.Windows;
using Solridex.Model.HeaderConfiguration;

namespace Solridex.InScribe.Windows.Main.DataVisitors;

public class RawDataVisitor : IDataVisitor<object?>
{
    public object? Visit(DateData dateData) => dateData.Data;

    public object? Visit(MomentData momentData) => momentData.Data;

    public object? Visit(UriData uriData) => uriData.Data;

    public object? Visit(TimeData timeData) => timeData.Data;

    public object? Visit(IntegerData integerData) => integerData.Data;

    public object? Visit(TextData textData) => textData.Data;
    public object? Visit(NameData nameData) => nameData;
}
