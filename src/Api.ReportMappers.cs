/*
 * Turns evaluated SNMP results into nested report structures: groups that hold devices, which hold
 * monitors. EvaluateResultClosure pairs each request and its optional reply with an optional
 * evaluation. DeviceIdSelector and GroupIdSelector give grouping keys, and GroupRequestsByDevice
 * splits one group's results by device id. DeviceGroupMapper builds a group and hands it to a
 * DeviceStructMapper, which hands each device to a MonitorStructBuilder; these objects are filled
 * in as side effects while the lazy F# sequences are forced, so the ToList calls that force them
 * must stay. RequestFunctions holds function values created once in its static constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SnmpSharpNet;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Reflection;
using AlveNix.Cag.Common.NetworkMonitoring;

namespace Snmp
{
  public static partial class Api
  {
    internal partial class DeviceGroupMapper : FSharpFunc<Tuple<int, IEnumerable<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>>>, SnmpGroupStruct> {
      
      /// <summary>
      /// Function that copies a device's chosen monitors into a List; it is passed unchanged to
      /// every DeviceStructMapper this mapper creates.
      /// </summary>
      public FSharpFunc<IEnumerable<SnmpMonitorStruct>, List<SnmpMonitorStruct>> toCSharpList;

      internal DeviceGroupMapper(FSharpFunc<IEnumerable<SnmpMonitorStruct>, List<SnmpMonitorStruct>> toCSharpList) {
          this.toCSharpList = toCSharpList;
      }

      /// <summary>
      /// Item1 is the group key and is not read here; Item2 holds one (device id, results) pair per
      /// device, and each pair gives one SnmpDeviceStruct, in the order the pairs come.
      /// </summary>
      public override SnmpGroupStruct Invoke(Tuple<int, IEnumerable<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>>> groupResults) {
          var group = new SnmpGroupStruct();
          var deviceRequests = groupResults.Item2;
          // Seq.map is lazy, so no DeviceStructMapper runs until the next line forces the
          // sequence. Each run also sets group.Name, so the name comes from the last device mapped
          // and stays unset when there are no devices.
          var devices = Microsoft.FSharp.Collections.SeqModule.Map<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>, SnmpDeviceStruct>(new Snmp.Api.DeviceStructMapper(this.toCSharpList, group), deviceRequests);
          FSharpList<SnmpDeviceStruct> deviceList = Microsoft.FSharp.Collections.SeqModule.ToList<SnmpDeviceStruct>(devices);
          // Copies the immutable F# list into the mutable List the struct holds.
          group.Devices = new System.Collections.Generic.List<SnmpDeviceStruct>(deviceList);
          return group;
      }
    }
    
    /// <summary>
    /// Turns the monitors of a device into the list that the document holds.
    /// </summary>
    [global::System.Serializable]
    internal class ListConverter : FSharpFunc<IEnumerable<SnmpMonitorStruct>, List<SnmpMonitorStruct>> {

      /// <summary>
      /// Makes a new List with the monitors in sequence order; an empty sequence gives an empty
      /// list.
      /// </summary>
      public override List<SnmpMonitorStruct> Invoke(IEnumerable<SnmpMonitorStruct> monitors) {
          return new List<SnmpMonitorStruct>(monitors);
      }
    }

    /// <summary>
    /// Builds the document entry of one device from the results of its requests.
    /// </summary>
    internal class DeviceStructMapper : FSharpFunc<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>, SnmpDeviceStruct> {
      public FSharpFunc<IEnumerable<SnmpMonitorStruct>, List<SnmpMonitorStruct>> toCSharpList;
      /// <summary>
      /// The group built by DeviceGroupMapper; every device mapped through this mapper writes its
      /// group name into it.
      /// </summary>
      public SnmpGroupStruct group;

      internal DeviceStructMapper(FSharpFunc<IEnumerable<SnmpMonitorStruct>, List<SnmpMonitorStruct>> toCSharpList, SnmpGroupStruct group) {
          this.toCSharpList = toCSharpList;
          this.group = group;
      }

      /// <summary>
      /// Item1 is the device key and is not read; all device fields come from the first result's
      /// request.
      /// </summary>
      public override SnmpDeviceStruct Invoke(Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>> deviceResults) {
          // Materialized once so that Head and the Choose below read the same results. Head throws
          // on an empty list, so each device needs at least one result, as every Seq.groupBy group
          // has.
          var results = Microsoft.FSharp.Collections.SeqModule.ToList<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>(deviceResults.Item2);
          // Every request of a device carries the same device fields.
          var identity = Snmp.Api.GetRequestIdentity(Snmp.Api.GetRequest(results.Head.Item1));
          var device = new SnmpDeviceStruct();
          device.Description = identity.deviceDescValue;
          device.Enabled = identity.deviceEnabledValue;
          device.IpAddress = identity.ipValue;
          device.SnmpVersion = identity.versionValue;
          // OptionModule.ToObj turns None into null, so a device without platform ids gets null
          // uids.
          device.PlatformDeviceUid = OptionModule.ToObj(identity.platformDeviceUidValue);
          device.PlatformMonitorUid = OptionModule.ToObj(identity.platformMonitorUidValue);
          device.SendsEmail = identity.sendsEmailValue;
          device.CreatesTicket = identity.createsTicketValue;
          device.Severity = identity.severityValue;
          // Written once per device, and the last write wins for the whole group.
          group.Name = identity.groupNameValue;
          // MonitorStructBuilder writes the community into this device as it runs, and Choose
          // drops every result for which it returns None.
          var monitors = Microsoft.FSharp.Collections.SeqModule.Choose<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>, SnmpMonitorStruct>(new Snmp.Api.MonitorStructBuilder(device), results);
          // Forcing the lazy Choose here makes the community writes happen before the device is
          // returned; when several v1/v2 requests carry a community, the last one wins.
          device.Monitors = this.toCSharpList.Invoke(Microsoft.FSharp.Collections.SeqModule.ToList<SnmpMonitorStruct>(monitors));
          return device;
      }
    }

    /// <summary>
    /// The monitor entry of one result, with the request's community or v3 settings copied to the
    /// device. A request without monitor data gives no entry.
    /// </summary>
    internal class MonitorStructBuilder : FSharpFunc<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>, FSharpOption<SnmpMonitorStruct>> {
      /// <summary>
      /// The device being built; the builder sets its Community or passes it to applyV3Settings.
      /// </summary>
      public SnmpDeviceStruct device;

      internal MonitorStructBuilder(SnmpDeviceStruct device) {
          this.device = device;
      }

      /// <summary>
      /// The checks run in order: missing monitor data gives None, a v3 request goes to
      /// applyV3Settings, and only v1/v2 requests reach the community copy.
      /// </summary>
      public override FSharpOption<SnmpMonitorStruct> Invoke(Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>> result) {
          var request = Snmp.Api.GetRequest(result.Item1);
          var data = Snmp.Api.GetRequestData(request);
          // A null FSharpOption is None, so a request without monitor data yields no monitor
          // entry.
          if (data == null) {
              return null;
          }
          if (request.IsV3Request) {
              return Snmp.Api.applyV3Settings(device, result, request, null);
          }
          // Any request that is neither v3 nor v2 is cast as V1Request; a request of another kind
          // would throw InvalidCastException here.
          var community = request.IsV2Request ? ((Request.V2Request)request).item.CommunityValue : ((Request.V1Request)request).item.CommunityValue;
          // A missing community (None, which is null) leaves the device's current value, for
          // example one copied from an earlier request of the same device.
          if (community != null) {
              device.Community = community.Value;
          }
          // Item2 is the optional reply packet and Item3 the optional evaluation, and both are
          // passed on as they are.
          return Snmp.Api.buildMonitorStruct(data, result.Item2, result.Item3, null);
      }
    }

    /// <summary>
    /// Evaluates a reading when its request is Good, its rule is to be evaluated and a reply came;
    /// every other result is passed on without an evaluation.
    /// </summary>
    [global::System.Serializable]
    internal class EvaluateResultClosure : FSharpFunc<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>>, Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>> {

      /// <summary>
      /// Example: a Good request with a reply, whose data has ruleEnabledValue false, yields
      /// (request, reply, None), the same as a failed request or one with no reply.
      /// </summary>
      public override Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>> Invoke(Tuple<ValidatedRequest, FSharpOption<SnmpPacket>> reading) {
          // Item2 != null tests for Some reply, so reading.Item2.Value below cannot fail.
          if (reading.Item1.IsGood && reading.Item2 != null) {
              var request = Snmp.Api.GetRequest(reading.Item1);
              var data = Snmp.Api.GetRequestData(request);
              if (data != null && data.Value.ruleEnabledValue) {
                  return Snmp.Api.evaluateResult(reading, request, reading.Item2.Value, null);
              }
          }
          // The request and reply are kept as given; only the evaluation is None.
          return new Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>(reading.Item1, reading.Item2, null);
      }
    }

    /// <summary>
    /// Key selector that returns the device id from a result's request identity;
    /// GroupRequestsByDevice uses it.
    /// </summary>
    [global::System.Serializable]
    internal class DeviceIdSelector : FSharpFunc<Tuple<Snmp.Api.ValidatedRequest, Microsoft.FSharp.Core.FSharpOption<SnmpSharpNet.SnmpPacket>, Microsoft.FSharp.Core.FSharpOption<Snmp.Evaluation.EvaluationResult>>, int> {
      
      public override int Invoke(Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>> result) {
          return Snmp.Api.GetRequestIdentity(Snmp.Api.GetRequest(result.Item1)).deviceIdValue;
      }
    }
    
    /// <summary>
    /// Second level of grouping: it keeps a group's key and splits that group's results into
    /// (device id, results) pairs.
    /// </summary>
    [global::System.Serializable]
    internal class GroupRequestsByDevice : FSharpFunc<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>, Tuple<int, IEnumerable<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>>>> {
      
      public override Tuple<int, IEnumerable<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>>> Invoke(Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>> groupResults) {
          var requests = groupResults.Item2;
          // Seq.groupBy is delayed and lists keys in order of first appearance. For example,
          // results for devices 7, 3, 7 give group 7 with two results, then group 3.
          return new Tuple<int, IEnumerable<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>>>(groupResults.Item1, Microsoft.FSharp.Collections.SeqModule.GroupBy<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>, int>(new Snmp.Api.DeviceIdSelector(), requests));
      }
    }
    
    [global::System.Serializable]
    internal class GroupIdSelector : FSharpFunc<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>, int> {
      
      /// <summary>
      /// Only the request is read; the reply and evaluation parts of the result are ignored.
      /// </summary>
      public override int Invoke(Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>> result) {
          var request = result.Item1;
          // The key is the group id. DeviceIdSelector keys by device id instead.
          return Snmp.Api.GetRequestIdentity(Snmp.Api.GetRequest(request)).groupIdValue;
      }
    }
  }
}
namespace Requests {
  /// <summary>
  /// Holds request-handling function values as static fields that are shared by all callers.
  /// </summary>
  static class RequestFunctions {
    /// <summary>
    /// Function from a string to a list of requests.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpFunc<string, FSharpList<global::Snmp.Api.Request>> ParseRequests;
    
    /// <summary>
    /// Maps a validated request to its monitor data, or to None.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpFunc<global::Snmp.Api.ValidatedRequest, FSharpOption<global::Snmp.Api.MonitorData>> ExtractMonitorData;
    
    /// <summary>
    /// Function from a list of requests to a list of requests, built from the curried stamper in
    /// the static constructor.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpFunc<FSharpList<global::Snmp.Api.Request>, FSharpList<global::Snmp.Api.Request>> StampRequests;
    
    /// <summary>
    /// Shared mutable counter; nothing here assigns it, so it starts at 0.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int Counter;
    /// <summary>
    /// The runtime runs this once, before the class is first used, so each readonly field is set
    /// exactly once.
    /// </summary>
    static RequestFunctions() {
      ParseRequests = new global::Snmp.Api.RequestParser();
      ExtractMonitorData = new global::Snmp.Api.MonitorDataExtractor();
      // Curried: given an int, it returns a function from request to request, and StampAllRequests
      // wraps it.
      FSharpFunc<int, FSharpFunc<global::Snmp.Api.Request, global::Snmp.Api.Request>> stamper = new global::Snmp.Api.RequestStamper();
      StampRequests = new global::Snmp.Api.StampAllRequests(stamper);
    }
  }
}
