/*
 * Runs the example console program on examples/devices.json and captures what it writes to
 * standard output. It then reads the JSON report from that output and checks rule results keyed by
 * "device description/monitor name".
 */
using System;
using System.IO;
using System.Linq;
using AlveNix.Cag.Common.NetworkMonitoring;
using Newtonsoft.Json;
using Xunit;

namespace Snmp.Tests
{
    [Collection("agent")]
    public class ExampleTests
    {
        [Fact]
        public void The_example_prints_the_report_of_its_document()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Console output is process-wide, so it is put back in the finally block even if Main
            // throws.
            Console.SetOut(output);
            try
            {
                Poll.Program.Main(new[] { Path.Combine(Agent.Root, "examples", "devices.json") });
            }
            finally
            {
                Console.SetOut(console);
            }
            string text = output.ToString();
            // The JSON is taken from the first '{' onwards, skipping any text printed before it.
            SnmpDocumentStruct report = JsonConvert.DeserializeObject<SnmpDocumentStruct>(text.Substring(text.IndexOf('{')));
            // ToDictionary throws if two monitors share a description/name key.
            var rules = report.Groups.SelectMany(g => g.Devices).SelectMany(d => d.Monitors.Select(m => (d.Description + "/" + m.Name, m.Rule))).ToDictionary(p => p.Item1, p => p.Rule);
            Assert.Equal(("snmp-test-agent", false), (rules["agent over SNMPv1/System name"].Current, rules["agent over SNMPv1/System name"].InAlert));
            Assert.True(rules["agent over SNMPv2c/Loopback octets in"].InAlert);
            Assert.Equal("Parse Error", rules["agent over SNMPv2c/Location"].Error);
            Assert.Equal(("snmp-admin@example.test", false, null), (rules["agent over SNMPv2c/Contact"].Current, rules["agent over SNMPv2c/Contact"].InAlert, rules["agent over SNMPv2c/Contact"].Error));
            // The device "switched off" is not polled, so its rule has no current value.
            Assert.Null(rules["switched off/System name"].Current);
            Assert.Equal(("snmp-test-agent", true), (rules["agent over SNMPv3 with authentication/System name"].Current, rules["agent over SNMPv3 with authentication/System name"].InAlert));
            Assert.Equal(("test-lab", true), (rules["agent over SNMPv3 with privacy/Location"].Current, rules["agent over SNMPv3 with privacy/Location"].InAlert));
        }
    }
}
