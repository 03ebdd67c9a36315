/*
 * A manually driven flow: Fill pushes a value and Empty sends a stop.
 */
namespace Solridex.DataFlow
{
	public class Source<T> : Flow<T>
    {
		public Source()
		{
		}

		public void Fill(T value)
		{
			OnFlowing(value);
		}

		public void Empty()
		{
			OnStopped();
		}
    }
}
