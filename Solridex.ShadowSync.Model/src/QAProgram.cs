/*
 * Holds a QA program's name, description and active flag.
 */
namespace Solridex.ShadowSync.Model
{
	public class QAProgram
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public bool? IsActive { get; set; }
    }
}
