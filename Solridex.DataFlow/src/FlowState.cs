/*
 * Three states of a flow: unknown, emitting values, stopped.
 */
namespace Solridex.DataFlow;

public enum FlowState
{
    Unknown = 0,
    Flowing,
    Stopped
}
