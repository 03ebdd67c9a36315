/*
 * One listen prompt of an emulation, tied to its profile by EmulationId and ordered by SortOrder.
 */
namespace Solridex.ShadowSync.Model
{
	public class EmulationListenPrompt
	{
		public int? EmulationId { get; set; }
		public int? EmulationListenPromptId { get; set; }
		public string Name { get; set; }
		public string TagName { get; set; }
		public int? SortOrder { get; set; }
		public EmulationPromptType EmulationPromptType { get; set; }
	}
}
