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
      
      public override SnmpGroupStruct Invoke(Tuple<int, IEnumerable<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>>> k) {
          var group = new SnmpGroupStruct();
          var deviceRequests = k.Item2;
          // Seq.map is lazy, so DeviceStructMapper runs only when ToList enumerates below. That
          // happens before Devices is assigned, and each device mapper already holds this same
          // group instance.
          var devices = Microsoft.FSharp.Collections.SeqModule.Map<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>, SnmpDeviceStruct>(new Snmp.Api.DeviceStructMapper(this.toCSharpList, group), deviceRequests);
          FSharpList<SnmpDeviceStruct> deviceList = Microsoft.FSharp.Collections.SeqModule.ToList<SnmpDeviceStruct>(devices);
          group.Devices = new System.Collections.Generic.List<SnmpDeviceStruct>(deviceList);
          return group;
      }
    }
    
    [global::System.Serializable]
    internal class GroupKeySelector : FSharpFunc<Tuple<Snmp.Api.ValidatedRequest, Microsoft.FSharp.Core.FSharpOption<SnmpSharpNet.SnmpPacket>, Microsoft.FSharp.Core.FSharpOption<Snmp.Evaluation.EvaluationResult>>, int> {
      
      public override int Invoke(Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>> s) {
          // The key is the device id, not the group id, so each bucket holds one device's
          // requests.
          return s.Item1.GetRequestIndentity().deviceIdValue;
      }
    }
    
    [global::System.Serializable]
    internal class GroupRequestsByKey : FSharpFunc<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>, Tuple<int, IEnumerable<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>>>> {
      
      public override Tuple<int, IEnumerable<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>>> Invoke(Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>> k) {
          var requests = k.Item2;
          // Keeps the outer key from Item1 and regroups only the inner sequence by device. The
          // result is a group key paired with one sequence per device id.
          return new Tuple<int, IEnumerable<Tuple<int, IEnumerable<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>>>>>(k.Item1, Microsoft.FSharp.Collections.SeqModule.GroupBy<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>, int>(new Snmp.Api.GroupKeySelector(), requests));
      }
    }
    
    [global::System.Serializable]
    internal class IdentityKeySelector : FSharpFunc<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>>, int> {
      
      public override int Invoke(Tuple<ValidatedRequest, FSharpOption<SnmpPacket>, FSharpOption<Evaluation.EvaluationResult>> k) {
          var request = k.Item1;
          // The key is the group id. GroupKeySelector keys by device id instead.
          return request.GetRequestIndentity().groupIdValue;
      }
    }
  }
}
namespace Requests {
  static class RequestFunctions {
    /// <summary>
    /// DebuggerBrowsable Never hides these function fields from debugger variable windows.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpFunc<string, FSharpList<global::Snmp.Api.Request>> ParseRequests;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpFunc<global::Snmp.Api.ValidatedRequest, FSharpOption<global::Snmp.Api.MonitorData>> ExtractMonitorData;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpFunc<FSharpList<global::Snmp.Api.Request>, FSharpList<global::Snmp.Api.Request>> StampRequests;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int Counter;
    static RequestFunctions() {
      ParseRequests = new global::Snmp.Api.RequestParser();
      ExtractMonitorData = new global::Snmp.Api.MonitorDataExtractor();
      // The stamper is curried: it takes an int first, then the Request to stamp.
      FSharpFunc<int, FSharpFunc<global::Snmp.Api.Request, global::Snmp.Api.Request>> stamper = new global::Snmp.Api.RequestStamper();
      // StampRequests applies the one stamper instance across a whole request list.
      StampRequests = new global::Snmp.Api.StampAllRequests(stamper);
    }
  }
}
