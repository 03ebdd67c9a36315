/*
 * A workflow request carries a list of jobs. Each job names a transcription and a complete action,
 * and that action gives the target folder, the authentication, the override flags and the switch
 * for bracketed-field validation.
 */
using System;
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
	public class WorkflowRequest
	{
		public List<WorkflowRequestJob> Jobs { get; set; }
	}

	public class WorkflowRequestJob
	{
		public int? TranscriptionId { get; set; }
		/// <summary>
		/// A null value here means the job has no complete action.
		/// </summary>
		public WorkflowCompleteAction Complete { get; set; }
	}

	public class WorkflowCompleteAction
	{
		public Uri Folder { get; set; }
		public Authentication Authentication { get; set; }
		/// <summary>
		/// The two override flags are separate, so overriding warnings does not also override
		/// preventions.
		/// </summary>
		public bool? OverrideWarnings { get; set; }
		public bool? OverridePreventions { get; set; }
		public bool? EnableBracketedFieldsValidation { get; set; } 
    }
}
