/*
 * A bit-mask contract between a joined flow and its source meters.
 */
namespace Solridex.DataFlow.Flows;

internal interface IJoinedFlow
{
    int Flags { get; set; }
    int Max { get; set; }
    void OnFlagsChanged();
}
