/*
 * Job lifecycle callbacks from JobSubsystem, each given the subsystem and the job: adding,
 * removing, activating with success or failure, deactivating, completing, uncompleting and
 * queuing. The activation, completion and queuing calls also take a CancellationToken.
 */
using Solridex.InScribe.Subsystems.Database.Entities;

using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Job
{
    public interface IJobSubsystemSink
    {
        Task AddingJobAsync(JobSubsystem subsystem, Job job);

        Task RemovingJobAsync(JobSubsystem subsystem, Job job);

        Task ActivatingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken);

        Task ActivatingJobFailedAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken);

        Task ActivatedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken);

        Task DeactivatingJobAsync(JobSubsystem subsystem, Job job);

        /// <summary>
        /// Completing and queuing return Task&lt;bool&gt;, so the sink gives back a bool answer
        /// instead of only being notified.
        /// </summary>
        Task<bool> CompletingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken);

        Task CompletedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken);

        Task UncompletedJobAsync(JobSubsystem jobSubsystem, Job job);

        Task<bool> QueuingJobAsync(JobSubsystem jobSubsystem, Job uploadJob, CancellationToken cancellationToken);
    }
}
