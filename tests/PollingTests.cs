/*
 * Checks the readings and replies the shared Agent fixture collected when it polled each test
 * device. Reading unwraps a device's reply packet for one monitor and returns its first variable's
 * value as text. The second test also calls Api.Send directly with a hand-written SNMPv2c encoder
 * and decoder.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using SnmpSharpNet;
using Xunit;

namespace Snmp.Tests
{
    [Collection("agent")]
    public class PollingTests
    {
        readonly Agent agent;

        public PollingTests(Agent agent)
        {
            this.agent = agent;
        }

        string Reading(string device, string monitor)
        {
            // Item2 is the optional reply; .Value throws when there is none, which fails the test.
            SnmpPacket packet = agent.Result(device, monitor).Item2.Value;
            return packet.Pdu.VbList[0].Value.ToString();
        }

        [Fact]
        public void Discovers_and_polls_every_version_and_security_level_as_snmpget_reads_them()
        {
            foreach (string device in new[] { "v1", "v2c", "noauthuser", "md5user", "shauser", "desuser", "aesuser", "aes192user", "aes256user" })
            {
                Assert.Equal("snmp-test-agent", Reading(device, "name"));
                foreach (var (monitor, oid) in new[] { ("uptime", Agent.SysUpTime), ("octets", Agent.IfInOctets) })
                {
                    ulong value = ulong.Parse(Reading(device, monitor));
                    // Uptime and octet counters must lie between the values the fixture recorded
                    // in Before and After for that OID.
                    Assert.InRange(value, ulong.Parse(agent.Before[oid]), ulong.Parse(agent.After[oid]));
                }
            }
            // The "services" reading arrives as an Integer32 value, not as text.
            Assert.IsType<Integer32>(agent.Result("v2c", "services").Item2.Value.Pdu.VbList[0].Value);
        }

        [Fact]
        public void Gives_none_for_a_wrong_community_or_password_and_where_no_agent_answers()
        {
            foreach (string device in new[] { "wrong community", "no agent v2c", "no agent v3", "wrong password" })
            {
                Assert.All(agent.Results.Where(r => Api.GetRequestIdentity(Api.GetRequest(r.Item1)).deviceDesc == device), r => Assert.Null(r.Item2));
            }
            // This is the total number of results, including those that got no reply.
            Assert.Equal(39, agent.Results.Length);

            // Send itself: while the silent device keeps it resending, each answered request gives one reply.
            FSharpList<Api.Request> v2c = ListModule.OfSeq(agent.Results.Select(r => Api.GetRequest(r.Item1)).Where(r => Api.GetRequestIdentity(r).deviceDesc is "v2c" or "no agent v2c"));
            // Each request is encoded as a v2c get with community "public" and the request Id as
            // RequestId, so that a reply can be tied back to its request.
            FSharpFunc<Api.Request, byte[]> encode = FSharpFunc<Api.Request, byte[]>.FromConverter(r =>
            {
                SnmpV2Packet packet = new SnmpV2Packet("public");
                packet.Pdu.VbList.Add(Api.GetGoodRequestData(r).Oid);
                packet.Pdu.RequestId = Api.GetRequestIdentity(r).Id;
                return packet.encode();
            });
            // Decoding returns the reply's RequestId together with the packet.
            FSharpFunc<byte[], FSharpOption<Tuple<int, SnmpPacket>>> decode = FSharpFunc<byte[], FSharpOption<Tuple<int, SnmpPacket>>>.FromConverter(bytes =>
            {
                SnmpV2Packet packet = new SnmpV2Packet(null);
                packet.decode(bytes, bytes.Length);
                return Tuple.Create(packet.Pdu.RequestId, (SnmpPacket)packet);
            });
            // Passing null for the F# optional timeout and cancellation token means None, so the
            // defaults are used.
            FSharpList<SnmpPacket> replies = FSharpAsync.RunSynchronously(Api.Send(v2c, encode, decode), null, null);
            // Ids are sorted because reply order is not fixed; only "v2c" requests answer, so "no
            // agent v2c" adds nothing.
            Assert.Equal(agent.Results.Where(r => Api.GetRequestIdentity(Api.GetRequest(r.Item1)).deviceDesc == "v2c").Select(r => r.Item2.Value.Pdu.RequestId).OrderBy(id => id), replies.Select(p => p.Pdu.RequestId).OrderBy(id => id));
        }
    }
}
