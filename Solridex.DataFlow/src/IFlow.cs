/*
 * A flow that meters attach to and detach from, covariant in T.
 */
namespace Solridex.DataFlow;

#pragma warning disable S2326

public interface IFlow<out T>: IDisposable
{
    void Attach(IFlowMeter<T> meter);
    void Detach(IFlowMeter<T> meter);
}
