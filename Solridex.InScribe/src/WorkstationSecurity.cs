/*
 * Gathers identifying details of the local machine and its security products from
 * ClientEnvironment into a WorkstationParameters object, writes an XML rendering of it to the
 * trace, and returns it. Any exception along the way is logged and turned into a null result
 * instead of being thrown, so callers must handle null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;
using Nuance.Him.Environment.Client;

namespace Solridex.InScribe
{
    public static class WorkstationSecurity
    {
        /// <summary>
        /// Creates the parameters that identify the workstation and describe its security products.
        /// </summary>
        public static async Task<WorkstationParameters?> CreateWorkstationParametersAsync(string installationTrackingIdentifier, TraceSource traceSource)
        {
            // Failures from reading the environment or from serializing both land in the catch
            // below. The method then falls through to the warning and returns null.
            try
            {
                // For each product create a security data item.
                var securityDataList = new List<SecurityData>();
                // One SecurityData is built per reported product, copying each field across. If no
                // products are reported, the list is empty rather than null.
                foreach (var productData in ClientEnvironment.SecurityProductData)
                {
                    var securityData = new SecurityData
                    {
                        Name = productData.Name,
                        Type = productData.ProductType,
                        UpToDate = productData.UpToDate,
                        Enabled = productData.Enabled
                    };
                    securityDataList.Add(securityData);
                }

                var workstationParameters = new WorkstationParameters
                {
                    InstallationTrackingIdentifier = installationTrackingIdentifier,
                    MacAddress = ClientEnvironment.MacAddress,
                    IPv4Address = ClientEnvironment.IPv4Address,
                    DomainName = ClientEnvironment.DomainName,
                    FullyQualifiedDomainName = ClientEnvironment.FullyQualifiedDomainName,
                    WindowsMachineGuid = ClientEnvironment.WindowsMachineGuid,
                    WindowsSerialNumber = ClientEnvironment.WindowsSerialNumber,
                    WindowsVersion = ClientEnvironment.WindowsVersion,
                    CpuID = ClientEnvironment.CpuId,
                    BiosSerialNumber = ClientEnvironment.BiosSerialNumber,
                    MotherboardSerialNumber = ClientEnvironment.MotherboardSerialNumber,
                    SecurityData = securityDataList,
                };

                // Serialization only feeds the trace message, and the object returned is the one
                // built above. If serialization throws, that built object is discarded and the
                // caller gets null.
                var serializer = new WorkstationParametersXmlSerializer();
                string message = 
                    await serializer.SerializeDocumentAsync(workstationParameters, "WorkstationParameters", true);

                traceSource.TraceEvent(TraceEventType.Information, 0, "Workstation Parameters:\r\n" + message);
                return workstationParameters;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Error Occured in : {nameof(CreateWorkstationParametersAsync)} : {ex}");
            }

            // Reached only after the catch has run, because the try block returns on success.
            traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to access Workstation Parameters");

            return null;
        }
    }
}
