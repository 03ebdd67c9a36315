using System.Collections.Generic;

namespace Solridex.ShadowSync.Model;

/// <summary>
/// All members are nullable strings or a list with no validation, so any identifier may be absent
/// or unformatted.
/// </summary>
public class WorkstationParameters
{
    /// <summary>
    /// A unique identifier per Installation. This is a GUID.
    /// </summary>
    public string? InstallationTrackingIdentifier { get; set; }
    /// <summary>
    /// Kept as a free-form string; no address format is enforced here.
    /// </summary>
    public string? MacAddress { get;set; }
    public string? IPv4Address { get; set; }
    /// <summary>
    /// The Windows workgroup or Active Directory domain that the workstation is registered in
    /// </summary>
    public string? DomainName { get; set; }
    /// <summary>
    /// If the workstation is connected to Active Directory, this will be the FQDN for the machine.  If not connect to either doain, this will be the same as the Host Name
    /// </summary>
    public string? FullyQualifiedDomainName { get; set; }
    /// <summary>
    /// Windows ID set for the machine.  Set when Windows is first installed.
    /// </summary>
    public string? WindowsMachineGuid { get; set; }
    /// <summary>
    /// Windows, BIOS, CPU and motherboard identifiers are all optional and may be null on machines
    /// where they cannot be read.
    /// </summary>
    public string? WindowsSerialNumber { get; set; }
    /// <summary>
    /// Returns the verision of Windows
    /// </summary>
    public string? WindowsVersion { get; set; }
    /// <summary>
    /// Returns the CPU Serial Number
    /// </summary>
    public string? CpuID { get; set; }
    public string? BiosSerialNumber { get; set; }
    public string? MotherboardSerialNumber { get; set; }
    /// <summary>
    /// Null until assigned.
    /// </summary>
    public List<SecurityData>? SecurityData { get; set; }
}
