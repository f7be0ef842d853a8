/*
 * Checks rule parsing and comparison in Evaluation, then evaluation of the readings the shared
 * Agent fixture polled. The fixture is injected through the xUnit "agent" collection.
 * Evaluation.parse turns a rule string into an operator and value pair. Evaluation.test, testUInt
 * and testULong apply that pair to a reading. Api.evaluateResults attaches an optional
 * EvaluationResult to each polled result.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace Snmp.Tests
{
    [Collection("agent")]
    public class EvaluationTests
    {
        readonly Agent agent;

        public EvaluationTests(Agent agent)
        {
            this.agent = agent;
        }

        [Fact]
        public void Parse_reads_each_operator_form_and_rejects_malformed_rules()
        {
            // parse returns an option; for None, ?.Value yields null and the equality check fails.
            void Reads(string rule, Op op, SnmpValue value) => Assert.Equal(Tuple.Create(op, value), Evaluation.parse(rule)?.Value);
            Reads(">90", Op.GreaterThan, SnmpValue.NewFloat(90));
            Reads("<3", Op.LessThan, SnmpValue.NewFloat(3));
            Reads("=up", Op.Equal, SnmpValue.NewString("up"));
            Reads("<>0", Op.NotEqual, SnmpValue.NewFloat(0));
            Reads(">=5", Op.GreatThanOrEqual, SnmpValue.NewFloat(5));
            Reads("<=-1.5", Op.LessThanOrEqual, SnmpValue.NewFloat(-1.5));
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German culture uses a comma as decimal separator, so reading ">1.5" as 1.5 here
            // shows numbers are parsed independently of the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Reads(">1.5", Op.GreaterThan, SnmpValue.NewFloat(1.5));
            CultureInfo.CurrentCulture = culture;
            Reads("starts(Linux)", Op.Starts, SnmpValue.NewString("Linux"));
            Reads("ends(.local)", Op.Ends, SnmpValue.NewString(".local"));
            Reads("contains(eth)", Op.Contains, SnmpValue.NewString("eth"));
            // The parenthesized form also works after "=", and the parentheses are not part of the
            // value.
            Reads("=(up)", Op.Equal, SnmpValue.NewString("up"));
            // These are rejected: a space after the operator, an operator with no value, a value
            // with no operator, an unclosed parenthesis, an empty rule and trailing text.
            foreach (string rule in new[] { "> 90", ">", "90", "=(up", "", ">90 x" })
            {
                Assert.Null(Evaluation.parse(rule));
            }
        }

        [Fact]
        public void Test_applies_each_operator_to_numbers_and_text()
        {
            bool T(string rule, SnmpValue value) => Evaluation.test(Evaluation.parse(rule).Value.Item1, Evaluation.parse(rule).Value.Item2, value);
            SnmpValue number = SnmpValue.NewFloat(1934), text = SnmpValue.NewString("eth0 up");
            Assert.Equal(new[] { true, false, true, false, true, true, false }, new[] { ">90", "<90", "=1934", "<>1934", ">=1934", "<=1934", "<=1933" }.Select(r => T(r, number)));
            // Text operators applied to a number work on its digits "1934": it starts with 19,
            // ends with 34 and contains 93, but not 5.
            Assert.Equal(new[] { true, true, true, false }, new[] { "starts(19)", "ends(34)", "contains(93)", "contains(5)" }.Select(r => T(r, number)));
            // Equality is against the whole string, so "eth0 up" is not equal to "eth0", and
            // "<>eth0" holds.
            Assert.Equal(new[] { true, false, true, true, false }, new[] { "starts(eth)", "ends(eth)", "contains(0)", "<>eth0", "=eth0" }.Select(r => T(r, text)));
            // 4000000000 is beyond int range and ulong.MaxValue beyond long range; both must still
            // compare as greater than 3000000000.
            var rule = Evaluation.parse(">3000000000").Value;
            Assert.True(Evaluation.testUInt(rule.Item1, rule.Item2, 4000000000u));
            Assert.True(Evaluation.testULong(rule.Item1, rule.Item2, ulong.MaxValue));
        }

        [Fact]
        public void Evaluates_polled_readings_by_their_rules()
        {
            var evaluated = Api.evaluateResults(agent.Results);
            // evaluateResults keeps the results' order and their requests.
            Assert.Equal(agent.Results.Select(r => r.Item1), evaluated.Select(r => r.Item1));
            Evaluation.EvaluationResult Of(string device, string monitor)
            {
                // Item3 is the optional evaluation; None (null) means the reading was not
                // evaluated.
                var result = evaluated.Single(r => Api.GetRequestIdentity(Api.GetRequest(r.Item1)).deviceDesc == device && Api.GetRequestData(Api.GetRequest(r.Item1)).Value.oidDescription == monitor).Item3;
                return result == null ? null : result.Value;
            }
            bool Ok(string device, string monitor) => ((Evaluation.EvaluationResult.EvaluatedOK)Of(device, monitor)).Item2;
            string Error(string device, string monitor) => ((Evaluation.EvaluationResult.EvaluatedError)Of(device, monitor)).Item2;

            Assert.True(Ok("v1", "name"));
            Assert.False(Ok("v2c", "name"));
            Assert.False(Ok("v1", "uptime"));
            Assert.True(Ok("v1", "octets"));
            Assert.True(Ok("v2c", "services"));
            Assert.True(Ok("aes256user", "octets"));
            Assert.Equal("Parse Error", Error("v2c", "bad rule"));
            // A reading of type Oid has no comparison, so the error names its type.
            Assert.Equal("Unknown type - SnmpSharpNet.Oid", Error("v2c", "object"));
            // No evaluation is made for the monitor named "skipped" or for a device that got no
            // reply because of a wrong community.
            Assert.Null(Of("v2c", "skipped"));
            Assert.Null(Of("wrong community", "name"));
        }
    }
}
