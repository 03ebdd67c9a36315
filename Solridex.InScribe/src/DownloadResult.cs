/*
 * Pairs the jobs a download fetched with the status of that download.
 */
using System.Collections.Generic;

namespace Solridex.InScribe;
public class DownloadResult
{
    public List<Subsystems.Job.Job> DownloadedJobs { get; set; }

    public DownloadResultStatus Status { get; set; }
}
