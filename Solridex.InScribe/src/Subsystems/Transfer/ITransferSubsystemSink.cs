using Solridex.InScribe.Subsystems.Job;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Transfer
{
    public interface ITransferSubsystemSink
    {
        /// <summary>
        /// Used to flag which local work items should be excluded from downloads, generally because they are modified
        /// and unsaved.
        /// </summary>
        /// <returns></returns>
        IEnumerable<Uri> GetLocalWorkItems();

        /// <summary>
        /// Allows the sink to control which jobs should and should not be downloaded.
        /// </summary>
        /// <param name="countDownloadedJobs"></param>
        /// <returns></returns>
        bool ShouldFetchMoreJobs(int countDownloadedJobs);

        /// <summary>
        /// Starting and Finished bracket a batch; DownloadingJobAsync and DownloadedJobAsync
        /// bracket each job inside it.
        /// </summary>
        Task StartingDownloadsAsync();

        Task FinishedDownloadsAsync(List<Job.Job> downloadedJobs);

        Task DownloadingJobAsync(Job.Job job);

        Task DownloadedJobAsync(Job.Job job);

        /// <summary>
        /// Byte counts are int, so values range up to int.MaxValue, about 2 GiB.
        /// </summary>
        void DownloadProgressUpdate(Job.Job job, int transferredBytes, int totalBytes);
    }
}
