/*
 * A workflow response carries one job per transcription with a result string. Its complete result
 * lists validation messages and says whether the warnings can be overridden.
 */
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
	public class WorkflowResponse
	{
		public List<WorkflowResponseJob> Jobs { get; set; }
    }

	public class WorkflowResponseJob
	{
		public int? TranscriptionId { get; set; }
		/// <summary>
		/// A free string, and its values are not defined here.
		/// </summary>
		public string Result { get; set; }
		public WorkflowCompleteResult Complete { get; set; }
	}

	public class WorkflowCompleteResult
	{
		public List<string> ValidationMessages { get; set; }
		/// <summary>
		/// A nullable flag, so a result with no answer on this leaves it null.
		/// </summary>
		public bool? CanOverrideWarnings { get; set; }
    }
}
