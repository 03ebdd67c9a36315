/*
 * Holds only a program name.
 */
namespace Solridex.ShadowSync.Model
{
	public class Program
	{
		public string Name { get; set; }
    }
}
