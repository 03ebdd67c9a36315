/*
 * Settings object that the serializer writes and reads; null flags and null references mark values
 * that are left out of the XML and are still null after reading.
 */
using Solridex.Core;
using System.Collections.Generic;


namespace Solridex.InScribe.Subsystems.ConnectionSettings.Entities
{
 public class ConnectionSettings
 {
  public bool? DownloadDictationsOnLogin { get; set;}
  public bool? HideAvailableUpgrades { get; set;}
  public bool? IsTrainingMode { get; set;}

  public Dictionary<string, LoginCredentials> Credentials { get; set; }

  public Dictionary<string, Server> Servers { get; set; }

  public string LocalizedLanguage { get; set; }
  public string WorkstationName { get; set; }
  public string InstallationTrackingIdentifier { get; set; }
  
  public LoginWindowSettings LoginWindowSettings { get; set; }
 }

}
