/*
 * Builds device documents in memory with the Agent helpers, serializes them to JSON and turns them
 * into F# request lists through Api.Deserialize and Api.AssignID. The first test checks how
 * requests are numbered and what identity and version data each one carries. The second test runs
 * the same kind of list through Api.ValidateRequests under two filters. It groups the validity
 * flags by device description so that each device's requests can be checked together.
 */
using System.Collections.Generic;
using System.Linq;
using AlveNix.Cag.Common.NetworkMonitoring;
using Microsoft.FSharp.Collections;
using Xunit;
using static Snmp.Tests.Agent;

namespace Snmp.Tests
{
    public class DocumentTests
    {
        [Fact]
        public void Reads_one_request_a_monitor_numbered_in_document_order()
        {
            SnmpDeviceStruct v3 = V3("aesuser", "aespassword1", SnmpAuth.SHA, "aesprivkey1", SnmpEnc.AES128);
            v3.Context = "ctx";
            SnmpDeviceStruct bare = Device("no monitors", SnmpVersion.V2);
            string json = Json(
                new SnmpGroupStruct { Name = "a", Devices = new List<SnmpDeviceStruct> { Device("v1", SnmpVersion.V1, Monitor("name", SysName), Monitor("uptime", SysUpTime)) } },
                new SnmpGroupStruct { Name = "b", Devices = new List<SnmpDeviceStruct> { bare, v3 } });

            FSharpList<Api.Request> requests = Api.AssignID.Invoke(Api.Deserialize.Invoke(json));

            // Ids run from 1 to 6 across both groups in document order, so numbering does not
            // restart per group.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, requests.Select(r => Api.GetRequestIdentity(r).Id));
            Assert.Equal(new[] { "v1", "v1", "no monitors", "aesuser", "aesuser", "aesuser" }, requests.Select(r => Api.GetRequestIdentity(r).deviceDesc));
            Assert.Equal(new[] { "a", "a", "b", "b", "b", "b" }, requests.Select(r => Api.GetRequestIdentity(r).groupName));
            // deviceId is the device's index within its group: group "a" has one device (0), and
            // in group "b" the bare device is 0 and the V3 device is 1.
            Assert.Equal(new[] { 0, 0, 0, 1, 1, 1 }, requests.Select(r => Api.GetRequestIdentity(r).deviceId));
            // Index 1 is the second monitor of the "v1" device, the uptime one.
            Api.V1RequestData v1 = ((Api.Request.V1Request)requests[1]).Item;
            Assert.Equal(("public", SysUpTime, "uptime"), (v1.community.Value, v1.monitorData.Value.Oid, v1.monitorData.Value.oidDescription));
            Assert.True(requests[2].IsV2Request);
            Assert.Equal(new[] { false, false, false, true, true, true }, requests.Select(Api.IsV3Request));
            // An F# None option is null when seen from C#.
            Assert.Null(Api.GetRequestData(requests[2]));
            Api.V3RequestData v3Data = ((Api.Request.V3Request)requests[5]).Item;
            Assert.Equal("ctx", v3Data.context.Value);
            // Since both an auth password and a privacy key are given, the security is the Privacy
            // case, which carries user, password, auth protocol, key and cipher.
            Assert.Equal(Api.V3SecurityData.NewPrivacy(Api.V3Username.NewV3Username("aesuser"), Api.V3Password.NewV3Password("aespassword1"), SnmpAuth.SHA, Api.V3EncryptionKey.NewV3EncryptionKey("aesprivkey1"), SnmpEnc.AES128), v3Data.security);
        }

        [Fact]
        public void Validation_marks_each_bad_request_and_passes_the_rest()
        {
            SnmpDeviceStruct badIp = Device("bad ip", SnmpVersion.V2, Monitor("name", SysName));
            badIp.IpAddress = "not.an.address";
            SnmpDeviceStruct noOid = Device("no oid", SnmpVersion.V2, Monitor("empty", ""), Monitor("missing", null));
            // This V3 device has a null user name, and the expectations mark all three of its
            // requests invalid.
            SnmpDeviceStruct unknownV3 = V3(null, "password", SnmpAuth.MD5, null, SnmpEnc.None);
            unknownV3.Description = "no user";
            SnmpDeviceStruct disabled = Device("disabled", SnmpVersion.V1, Monitor("name", SysName, "=x", true));
            disabled.Enabled = false;
            SnmpDeviceStruct good = Device("good", SnmpVersion.V1, Monitor("name", SysName, "=x", true));
            good.PlatformDeviceUid = "uid-1";
            SnmpDeviceStruct otherUid = V3("shauser", "shapassword1", SnmpAuth.SHA, null, SnmpEnc.None);
            otherUid.PlatformDeviceUid = "uid-2";
            FSharpList<Api.Request> requests = Api.AssignID.Invoke(Api.Deserialize.Invoke(Json(new SnmpGroupStruct { Name = "g", Devices = new List<SnmpDeviceStruct> { badIp, noOid, unknownV3, disabled, good, otherUid } })));

            // Each device description maps to the IsValid flags of its requests, in request order.
            Dictionary<string, bool[]> Validity(Api.ApiCallFilter filter)
            {
                return Api.ValidateRequests(filter).Invoke(requests)
                    .GroupBy(v => Api.GetRequestIdentity(Api.GetRequest(v)).deviceDesc)
                    .ToDictionary(g => g.Key, g => g.Select(Api.IsValid).ToArray());
            }

            // With AllDevices, only "good" and "shauser" pass; a bad IP, a missing OID, a missing
            // user and Enabled = false each make the request invalid.
            var all = Validity(Api.ApiCallFilter.AllDevices);
            Assert.Equal(new[] { false }, all["bad ip"]);
            Assert.Equal(new[] { false, false }, all["no oid"]);
            Assert.Equal(new[] { false, false, false }, all["no user"]);
            Assert.Equal(new[] { false }, all["disabled"]);
            Assert.Equal(new[] { true }, all["good"]);
            Assert.Equal(new[] { true, true, true }, all["shauser"]);
            // A UID filter does not drop requests: the other devices' requests are still returned,
            // marked invalid, so "shauser" (uid-2) fails while "good" (uid-1) passes.
            var one = Validity(Api.ApiCallFilter.NewPlatformDeviceUID("uid-1"));
            Assert.Equal(new[] { true }, one["good"]);
            Assert.Equal(new[] { false, false, false }, one["shauser"]);
            Assert.Equal(new[] { false }, one["bad ip"]);
        }
    }
}
