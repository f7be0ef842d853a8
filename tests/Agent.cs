/*
 * Runs a local snmpd for the length of a test collection, waits until it answers, and takes
 * snmpget readings of uptime and interface octets on both sides of a single pass of one JSON
 * document through the Api chain. Document builds the devices, Poll runs the chain, and Result
 * picks one request's outcome out of Results by device description and monitor name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AlveNix.Cag.Common.NetworkMonitoring;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using SnmpSharpNet;
using Xunit;

namespace Snmp.Tests
{
    /// <summary>
    /// Starts snmpd on 127.0.0.1:161 from examples/snmpd.conf and polls one mixed document through
    /// the library once, with snmpget's readings taken before and after for comparison.
    /// </summary>
    public sealed class Agent : IDisposable
    {
        /// <summary>
        /// SysName must read "snmp-test-agent"; the startup loop waits for exactly that value.
        /// </summary>
        public const string SysName = "1.3.6.1.2.1.1.5.0", SysUpTime = "1.3.6.1.2.1.1.3.0", IfInOctets = "1.3.6.1.2.1.2.2.1.10.1";
        public const string SysServices = "1.3.6.1.2.1.1.7.0", SysObjectId = "1.3.6.1.2.1.1.2.0";

        /// <summary>
        /// Static, so the upward search from the test binaries runs once, before any Agent is
        /// built.
        /// </summary>
        public static readonly string Root = FindRoot();
        readonly Process snmpd;
        /// <summary>
        /// Each maps an OID to snmpget's text reading; only SysUpTime and IfInOctets are read.
        /// </summary>
        public readonly Dictionary<string, string> Before, After;
        /// <summary>
        /// One pair per validated request: the request, and the packet it got back or None.
        /// </summary>
        public readonly FSharpList<Tuple<Api.ValidatedRequest, FSharpOption<SnmpPacket>>> Results;

        public Agent()
        {
            // -f keeps snmpd in the foreground, so the started process is snmpd itself and Kill in
            // Dispose stops it; -C reads only the -c config, -m "" loads no MIBs, and state goes
            // to a fresh temporary directory.
            string state = Directory.CreateTempSubdirectory("snmpd").FullName;
            snmpd = Process.Start(new ProcessStartInfo("snmpd", new[] { "-f", "-LOn", "-C", "-c", Root + "/examples/snmpd.conf", "-m", "", "--persistentDir=" + state }));
            // Up to 50 tries 200 ms apart, about 10 seconds; the loop then ends whether or not the
            // agent answered.
            for (int i = 0; i < 50 && SnmpGet(SysName) != "snmp-test-agent"; i++)
            {
                System.Threading.Thread.Sleep(200);
            }
            // Before is read before Poll and After after it, so the library's readings fall
            // between the two in time.
            Before = new[] { SysUpTime, IfInOctets }.ToDictionary(o => o, SnmpGet);
            Results = Poll(Document());
            After = new[] { SysUpTime, IfInOctets }.ToDictionary(o => o, SnmpGet);
        }

        public void Dispose()
        {
            snmpd.Kill();
        }

        static string FindRoot()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "examples", "snmpd.conf")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }

        /// <summary>
        /// The reference reading: snmpget over v2c, timeticks as a number.
        /// </summary>
        public static string SnmpGet(string oid)
        {
            Process p = Process.Start(new ProcessStartInfo("snmpget", $"-v2c -c public -Oqvt 127.0.0.1 {oid}") { RedirectStandardOutput = true, RedirectStandardError = true });
            string output = p.StandardOutput.ReadToEnd().Trim();
            // Output is read to the end before waiting, so a full pipe cannot stall snmpget.
            p.WaitForExit();
            // snmpget prints strings in quotes; trimming them lets SysName compare equal to the
            // plain name.
            return output.Trim('"');
        }

        /// <summary>
        /// The chain that the example runs, up to the network results.
        /// </summary>
        public static FSharpList<Tuple<Api.ValidatedRequest, FSharpOption<SnmpPacket>>> Poll(string json)
        {
            FSharpList<Api.ValidatedRequest> validated = Api.ValidateRequests(Api.ApiCallFilter.AllDevices).Invoke(Api.AssignID.Invoke(Api.Deserialize.Invoke(json)));
            // DiscoverV3 is run to completion first and its list feeds NetworkResults; the nulls
            // pass no timeout and no cancellation token.
            return FSharpAsync.RunSynchronously(Api.NetworkResults(FSharpAsync.RunSynchronously(Api.DiscoverV3(validated), null, null)), null, null);
        }

        public static SnmpMonitorStruct Monitor(string name, string oid, string alertIf = ">0", bool dontEvaluate = false)
        {
            // The rule's description is the monitor name, and AlertIf defaults to ">0".
            return new SnmpMonitorStruct { Name = name, OID = oid, Rule = new SnmpRuleStruct { Description = name, AlertIf = alertIf, DontEvaluate = dontEvaluate } };
        }

        public static SnmpDeviceStruct Device(string description, SnmpVersion version, params SnmpMonitorStruct[] monitors)
        {
            return new SnmpDeviceStruct { Description = description, Enabled = true, IpAddress = "127.0.0.1", SnmpVersion = version, Community = "public", Monitors = monitors.ToList() };
        }

        public static SnmpDeviceStruct V3(string user, string password, SnmpAuth auth, string key, SnmpEnc enc)
        {
            // Every v3 device polls the same three OIDs, and its description is the user name.
            SnmpDeviceStruct d = Device(user, SnmpVersion.V3, Monitor("name", SysName), Monitor("uptime", SysUpTime), Monitor("octets", IfInOctets));
            d.V3User = user;
            d.V3Password = password;
            d.Authentication = auth;
            d.V3EncryptionKey = key;
            d.Encryption = enc;
            return d;
        }

        public static string Json(params SnmpGroupStruct[] groups)
        {
            return JsonConvert.SerializeObject(new SnmpDocumentStruct { Version = "1", Groups = groups.ToList() });
        }

        /// <summary>
        /// Every version and security level the agent serves, and the requests that get no reply.
        /// </summary>
        static string Document()
        {
            SnmpDeviceStruct v1 = Device("v1", SnmpVersion.V1, Monitor("name", SysName, "=snmp-test-agent"), Monitor("uptime", SysUpTime, "<0"), Monitor("octets", IfInOctets, ">0"));
            SnmpDeviceStruct v2 = Device("v2c", SnmpVersion.V2, Monitor("name", SysName, "contains(nothing)"), Monitor("uptime", SysUpTime), Monitor("octets", IfInOctets),
                Monitor("services", SysServices, "=72"), Monitor("object", SysObjectId), Monitor("bad rule", SysName, "> 90"), Monitor("skipped", SysName, "=x", true));
            SnmpDeviceStruct wrongCommunity = Device("wrong community", SnmpVersion.V2, Monitor("name", SysName));
            wrongCommunity.Community = "private";
            SnmpDeviceStruct noAgentV2 = Device("no agent v2c", SnmpVersion.V2, Monitor("name", SysName));
            noAgentV2.IpAddress = "127.0.0.2";
            // Same user and password as the working shauser device, so the description is changed
            // below; otherwise Result could not tell the two apart.
            SnmpDeviceStruct noAgentV3 = V3("shauser", "shapassword1", SnmpAuth.SHA, null, SnmpEnc.None);
            noAgentV3.IpAddress = "127.0.0.2";
            noAgentV3.Description = "no agent v3";
            // The user exists, but the password is wrong, so this request should get an
            // unauthenticated reply or none at all.
            SnmpDeviceStruct wrongPassword = V3("md5user", "wrongpassword", SnmpAuth.MD5, null, SnmpEnc.None);
            wrongPassword.Description = "wrong password";
            return Json(
                new SnmpGroupStruct { Name = "community", Devices = new List<SnmpDeviceStruct> { v1, v2 } },
                new SnmpGroupStruct { Name = "v3", Devices = new List<SnmpDeviceStruct> {
                    V3("noauthuser", null, SnmpAuth.None, null, SnmpEnc.None),
                    V3("md5user", "md5password1", SnmpAuth.MD5, null, SnmpEnc.None),
                    V3("shauser", "shapassword1", SnmpAuth.SHA, null, SnmpEnc.None),
                    V3("desuser", "despassword1", SnmpAuth.SHA, "desprivkey1", SnmpEnc.DES),
                    V3("aesuser", "aespassword1", SnmpAuth.SHA, "aesprivkey1", SnmpEnc.AES128),
                    V3("aes192user", "aes192password", SnmpAuth.SHA, "aes192privkey", SnmpEnc.AES192),
                    V3("aes256user", "aes256password", SnmpAuth.SHA, "aes256privkey", SnmpEnc.AES256) } },
                new SnmpGroupStruct { Name = "silent", Devices = new List<SnmpDeviceStruct> { wrongCommunity, noAgentV2, noAgentV3, wrongPassword } });
        }

        /// <summary>
        /// The results of the polled document's device and monitor, found by their names.
        /// </summary>
        public Tuple<Api.ValidatedRequest, FSharpOption<SnmpPacket>> Result(string device, string monitor)
        {
            // Single throws on zero or several matches, so each device description and monitor
            // name pair must be unique in the document.
            return Results.Single(r => Api.GetRequestIdentity(Api.GetRequest(r.Item1)).deviceDesc == device && Api.GetRequestData(Api.GetRequest(r.Item1)).Value.oidDescription == monitor);
        }
    }

    /// <summary>
    /// xUnit builds one Agent for every test class in the "agent" collection and disposes it after
    /// they finish.
    /// </summary>
    [CollectionDefinition("agent")]
    public class AgentCollection : ICollectionFixture<Agent> { }
}
