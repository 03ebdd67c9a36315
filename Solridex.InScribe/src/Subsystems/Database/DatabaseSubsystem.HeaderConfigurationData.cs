using System;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Database;

public partial class DatabaseSubsystem
{
    /// <summary>
    /// What the cached header configuration searches for (patient header, artifacts); null when
    /// the configuration or its model is not cached.
    /// </summary>
    public Task<Entities.HeaderConfigurationData> GetHeaderConfigurationDataAsync(Uri headerConfiguration, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        Entities.HeaderConfigurationData result = null;
        if (headerConfiguration != null
            && TryGetHeaderConfigurationContainer(headerConfiguration, out var container)
            && container?.Model != null)
        {
            result = new Entities.HeaderConfigurationData
            {
                Id = container.Id,
                HeaderSearching = container.Model.PatientSearching != null,
                ArtifactSearching = container.Model.ArtifactSearching != null,
            };
        }
        return Task.FromResult(result);
    }
}
