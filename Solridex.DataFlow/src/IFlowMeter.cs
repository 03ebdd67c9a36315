/*
 * Receives a flow's values and stop signals, contravariant in T.
 */
namespace Solridex.DataFlow;

#pragma warning disable S2326

public interface IFlowMeter<in T>
{
    void Flowing(T value);
    void Stopped();
}
