/*
 * Serializes the evaluated readings of the shared Agent fixture and reads the JSON back as an
 * SnmpDocumentStruct. It then checks the version, group order, device settings, current values,
 * alerts and errors. Finally it parses the report again as a request document and compares the
 * requests it gives with the polled ones.
 */
using System.Linq;
using AlveNix.Cag.Common.NetworkMonitoring;
using Newtonsoft.Json;
using Xunit;

namespace Snmp.Tests
{
    [Collection("agent")]
    public class ReportTests
    {
        readonly Agent agent;

        public ReportTests(Agent agent)
        {
            this.agent = agent;
        }

        [Fact]
        public void Serializes_readings_alerts_errors_and_v3_settings_in_the_document_shape()
        {
            string report = Api.serialize(Api.evaluateResults(agent.Results));
            SnmpDocumentStruct document = JsonConvert.DeserializeObject<SnmpDocumentStruct>(report);
            Assert.Equal("1", document.Version);
            Assert.Equal(new[] { "community", "v3", "silent" }, document.Groups.Select(g => g.Name));
            SnmpDeviceStruct v1 = document.Groups[0].Devices[0];
            Assert.Equal(("v1", SnmpVersion.V1, "public"), (v1.Description, v1.SnmpVersion, v1.Community));
            Assert.Equal(("snmp-test-agent", true), (v1.Monitors[0].Rule.Current, v1.Monitors[0].Rule.InAlert));
            SnmpRuleStruct badRule = document.Groups[0].Devices[1].Monitors.Single(m => m.Name == "bad rule").Rule;
            // A rule that fails to parse keeps its original text in AlertIf next to the error.
            Assert.Equal(("Parse Error", "> 90"), (badRule.Error, badRule.AlertIf));
            SnmpDeviceStruct aes = document.Groups[1].Devices.Single(d => d.Description == "aesuser");
            Assert.Equal(("aesuser", "aespassword1", SnmpAuth.SHA, "aesprivkey1", SnmpEnc.AES128), (aes.V3User, aes.V3Password, aes.Authentication, aes.V3EncryptionKey, aes.Encryption));
            // The device in the "silent" group got no reply, so its first monitor has no current
            // value.
            Assert.Null(document.Groups[2].Devices[0].Monitors[0].Rule.Current);
            // Read back, the report gives the requests of the document again.
            var again = Api.AssignID.Invoke(Api.Deserialize.Invoke(report));
            Assert.Equal(agent.Results.Select(r => Settings(Api.GetRequest(r.Item1))), again.Select(Settings));
        }

        /// <summary>
        /// Identity, monitor data and V3 security are compared as one tuple; non-V3 requests use
        /// null for security, so both sides match.
        /// </summary>
        static (Api.IdInfo, Microsoft.FSharp.Core.FSharpOption<Api.MonitorData>, Api.V3SecurityData) Settings(Api.Request r)
        {
            return (Api.GetRequestIdentity(r), Api.GetRequestData(r), r.IsV3Request ? ((Api.Request.V3Request)r).Item.security : null);
        }
    }
}
