using System;

using Solridex.Atom;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
  /// <summary>
  /// Defines work item log entry container.
  /// </summary>
  public class WorkItemLogEntryContainer : IContainer<WorkItemLogEntry>
  {
    /// <summary>
    /// Gets or sets the container Id.
    /// </summary>
    public Uri Id { get; set; }

    /// <summary>
    /// Gets or sets the work item log entry content.
    /// </summary>
    public WorkItemLogEntry Content { get; set; }
  }
}
