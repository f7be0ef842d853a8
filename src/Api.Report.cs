using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using SnmpSharpNet;
using AlveNix.Cag.Common.NetworkMonitoring;
using Newtonsoft.Json;

namespace Snmp{
public static partial class Api{
/// <summary>
/// Evaluates one polled reading against its alert rule and returns the input pair extended with the
/// result. The outcome is always Some: EvaluatedOK with the test outcome, or EvaluatedError with a
/// reason.
/// </summary>
internal static Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>> evaluateResult(Tuple<ValidatedRequest,FSharpOption<SnmpPacket>> i,Request r,SnmpPacket p,Unit unitVar){
// Only the first varbind of the response is evaluated; any further varbinds in the packet are
// ignored. The cast assumes the PDU carries at least one varbind.
var a = (AsnType)(p.Pdu.VbList[0].Value);
Rule b = new Rule(GetGoodRequestData(r).ruleAlert,GetGoodRequestData(r).ruleDesc);
// A null result from parse means the alert text could not be parsed; that case becomes an
// EvaluatedError carrying "Parse Error" instead of throwing.
var c = Evaluation.parse(b.AlertIfText);
{if((object)c == null){
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedError(b,"Parse Error")));
}else{
var d = c;
// Integer32, UInteger32 and Counter64 are all widened to double before the test, so rules compare
// every numeric type the same way. Counter64 values above 2^53 lose precision in that conversion.
if(a is Integer32){
var e = d.Value;
var f = (Integer32)a;
Op g = e.Item1; SnmpValue h = e.Item2;
if(Evaluation.test(g,h,SnmpValue.NewFloat((double)f.Value))){
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(b,true)));
}else{
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(b,false)));}
}else{
if(a is UInteger32){
var e = d.Value;
var f = (UInteger32)a;
Op g = e.Item1; SnmpValue h = e.Item2;
if(Evaluation.test(g,h,SnmpValue.NewFloat((double)f.Value))){
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(b,true)));
}else{
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(b,false)));}
}else{
if(a is Counter64){
var e = d.Value;
var f = (Counter64)a;
Op g = e.Item1; SnmpValue h = e.Item2;
if(Evaluation.test(g,h,SnmpValue.NewFloat((double)f.Value))){
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(b,true)));
}else{
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(b,false)));}
}else{
// OctetString readings are compared as text through their ToString form, not as numbers.
if(a is OctetString){
var e = d.Value;
var f = (OctetString)a;
Op g = e.Item1; SnmpValue h = e.Item2;
if(Evaluation.test(g,h,SnmpValue.NewString((f).ToString()))){
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(b,true)));
}else{
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(b,false)));}
}else{
// Any other ASN type is reported as an error naming the type, so an unexpected reading never
// counts as in alert or clear.
var e = d.Value;
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedError(b,PrintfModule.PrintFormatToStringThen<FSharpFunc<string,string>>(new PrintfFormat<FSharpFunc<string,string>,Unit,string,string,string>("Unknown type - %s")).Invoke(safeToType<AsnType>(a)))));}
}
}
}
}}
}
/// <summary>
/// Evaluates every polled reading, keeping the order of the input list.
/// </summary>
public static FSharpList<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>> evaluateResults(FSharpList<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>>> results){
return ListModule.Map<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>>,Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>>(new EvaluateResultClosure(),results);
}
/// <summary>
/// Builds the report entry for one reading. The request must be Some, because its Value is read
/// without a check; the packet and the evaluation may be None, and the matching fields are then
/// left unset.
/// </summary>
internal static FSharpOption<SnmpMonitorStruct> buildMonitorStruct(FSharpOption<MonitorData> req,FSharpOption<SnmpPacket> pack,FSharpOption<Evaluation.EvaluationResult> eval,Unit unitVar){
var a = req;
var b = a.Value;
var c = new SnmpMonitorStruct();
c.Name = b.oidDescription;
c.OID = b.Oid;
var d = new SnmpRuleStruct();
c.Rule = d;
d.Description = b.ruleDesc;
d.AlertIf = b.ruleAlert;
// The report stores the inverse of ruleEnabled, so an enabled rule is written as DontEvaluate
// false.
d.DontEvaluate = !b.ruleEnabled;
{if(pack != null){
var e = pack;
var f = e.Value;
var g = f.Pdu;
if(g != null){
// Only the first varbind is read, matching evaluateResult, which also reads only VbList[0]. A PDU
// with no varbinds leaves Current unset instead of failing.
if(g.VbCount > 0){
var h = ((object)g.VbList[0].Oid).ToString();
// A response whose first varbind is this OID is reported as "Unknown Context" rather than showing
// the returned value, so the report does not present it as a reading.
if(string.Equals(h,"1.3.6.1.6.3.12.1.5.0")){
d.Current = "Unknown Context";
}else{
d.Current = ((object)g.VbList[0].Value).ToString();}
}
}}
}
{if(eval != null){
var e = eval;
var f = e.Value;
// An error result fills only Error, and an OK result fills only InAlert, so each entry carries one
// or the other.
if(f is Evaluation.EvaluationResult.EvaluatedError){
var g = (Evaluation.EvaluationResult.EvaluatedError)f;
d.Error = g.item2;
}else{
var h = (Evaluation.EvaluationResult.EvaluatedOK)f;
d.InAlert = h.item2;}
}}
return FSharpOption<SnmpMonitorStruct>.Some(c);
}
/// <summary>
/// Copies the V3 context and security settings of the request onto the device and then builds the
/// monitor entry. The caller must pass a V3Request, because the cast fails for any other request
/// kind.
/// </summary>
internal static FSharpOption<SnmpMonitorStruct> applyV3Settings(SnmpDeviceStruct device,Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>> i,Request matchValue,Unit unitVar){
var a = (Request.V3Request)matchValue;
var b = a.item;
var c = b.ContextValue;
{if(c != null){
var d = c;
device.Context = d.Value;
}}
var e = b.SecurityValue;
// Each security level fills only the fields it carries: Username sets the user; Authorization adds
// the password and auth protocol; Privacy adds the encryption key and cipher.
if(e is V3SecurityData.Username){
var f = (V3SecurityData.Username)e;
var g = f.item;
device.V3User = g.item;
}else{
if(e is V3SecurityData.Authorization){
var f = (V3SecurityData.Authorization)e;
var g = f.item1;
SnmpAuth j = f.item3;
var h = f.item2;
var k = g.item;
var l = h.item;
device.V3User = k;
device.V3Password = l;
device.Authentication = j;
}else{
if(e is V3SecurityData.Privacy){
var f = (V3SecurityData.Privacy)e;
var g = f.item1;
SnmpEnc m = f.item5;
var n = f.item4;
SnmpAuth j = f.item3;
var h = f.item2;
var k = g.item;
var l = h.item;
var o = n.item;
device.V3User = k;
device.V3Password = l;
device.Authentication = j;
device.V3EncryptionKey = o;
device.Encryption = m;
}else{
// The fallback case assumes Unknown is the only remaining kind. Each of its parts is optional and
// is copied only when present, so absent parts leave the device fields as they were.
var f = (V3SecurityData.Unknown)e;
var p = f.item1;
var q = f.item3;
var r = f.item2;
{if(p != null){
var s = p;
var g = s.Value;
device.V3User = g.item;
}}
{if(r != null){
var t = r;
var h = t.Value;
device.V3Password = h.item;
}}
{if(q != null){
var u = q;
var n = u.Value;
device.V3EncryptionKey = n.item;
}}
}}
}
return buildMonitorStruct(b.MonitorDataValue,i.Item2,i.Item3,null);
}
/// <summary>
/// Groups the results by the key from IdentityKeySelector, reshapes each group, maps it to an
/// SnmpGroupStruct, and writes the document as indented JSON with Version "1".
/// </summary>
public static string serialize(FSharpList<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>> data){
var a = new ListConverter();
var b = SeqModule.Map<Tuple<int,IEnumerable<Tuple<int,IEnumerable<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>>>>>,SnmpGroupStruct>(new DeviceGroupMapper(a), SeqModule.Map<Tuple<int,IEnumerable<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>>>,Tuple<int,IEnumerable<Tuple<int,IEnumerable<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>>>>>>(new GroupRequestsByKey(), SeqModule.GroupBy<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>,int>(new IdentityKeySelector(), (IEnumerable<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>>)data)));
var c = new SnmpDocumentStruct();
var d = c;
// The lazy sequence is materialised here, so the grouping and mapping run once, at this point.
var e = SeqModule.ToList<SnmpGroupStruct>(b);
d.Groups = new List<SnmpGroupStruct>((IEnumerable<SnmpGroupStruct>)e);
c.Version = "1";
return JsonConvert.SerializeObject(c,Newtonsoft.Json.Formatting.Indented);
}
/// <summary>
/// Identifies a request by its device, its group and the alerting options that apply to it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class IdInfo:
IEquatable<IdInfo>, IComparable<IdInfo>, IComparable, System.Collections.IStructuralEquatable, System.Collections.IStructuralComparable{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly int idValue, groupIdValue, deviceIdValue;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly string groupNameValue, deviceDescValue;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly bool deviceEnabledValue;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly string ipValue;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly AlveNix.Cag.Common.NetworkMonitoring.SnmpVersion versionValue;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly FSharpOption<string> platformDeviceUidValue, platformMonitorUidValue;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly bool sendsEmailValue, createsTicketValue;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly int severityValue;
[CompilationMapping(SourceConstructFlags.Field, 0)]
public int Id{get{return this.idValue;}}
[CompilationMapping(SourceConstructFlags.Field, 1)]
public int groupId{get{return this.groupIdValue;}}
[CompilationMapping(SourceConstructFlags.Field, 2)]
public int deviceId{get{return this.deviceIdValue;}}
[CompilationMapping(SourceConstructFlags.Field, 3)]
public string groupName{get{return this.groupNameValue;}}
[CompilationMapping(SourceConstructFlags.Field, 4)]
public string deviceDesc{get{return this.deviceDescValue;}}
[CompilationMapping(SourceConstructFlags.Field, 5)]
public bool deviceEnabled{get{return this.deviceEnabledValue;}}
[CompilationMapping(SourceConstructFlags.Field, 6)]
public string IpAddress{get{return this.ipValue;}}
[CompilationMapping(SourceConstructFlags.Field, 7)]
public AlveNix.Cag.Common.NetworkMonitoring.SnmpVersion version{get{return this.versionValue;}}
[CompilationMapping(SourceConstructFlags.Field, 8)]
public FSharpOption<string> platformDeviceUid{get{return this.platformDeviceUidValue;}}
[CompilationMapping(SourceConstructFlags.Field, 9)]
public FSharpOption<string> platformMonitorUid{get{return this.platformMonitorUidValue;}}
[CompilationMapping(SourceConstructFlags.Field, 10)]
public bool sendsEmail{get{return this.sendsEmailValue;}}
[CompilationMapping(SourceConstructFlags.Field, 11)]
public bool createsTicket{get{return this.createsTicketValue;}}
[CompilationMapping(SourceConstructFlags.Field, 12)]
public int severity{get{return this.severityValue;}}
public IdInfo(int id,int groupId,int deviceId,string groupName,string deviceDesc,bool deviceEnabled,string ip,AlveNix.Cag.Common.NetworkMonitoring.SnmpVersion version,FSharpOption<string> platformDeviceUid,FSharpOption<string> platformMonitorUid,bool sendsEmail,bool createsTicket,int severity)
{
this.idValue = id; this.groupIdValue = groupId; this.deviceIdValue = deviceId;
this.groupNameValue = groupName; this.deviceDescValue = deviceDesc;
this.deviceEnabledValue = deviceEnabled; this.ipValue = ip;
this.versionValue = version; this.platformDeviceUidValue = platformDeviceUid;
this.platformMonitorUidValue = platformMonitorUid; this.sendsEmailValue = sendsEmail;
this.createsTicketValue = createsTicket; this.severityValue = severity;
}
/// <summary>
/// Ordering compares Id first, and only Ids that tie fall through to the full comparison. A null
/// argument sorts before this instance.
/// </summary>
public int CompareTo(IdInfo obj) {
if ((object)obj == null) {return 1;} else {
var c0 = this.idValue.CompareTo((obj).idValue);
if (c0 < 0) {return c0;} else {if (c0 > 0) {return c0;} else {return Api.CompareIdInfo(this,obj,null);}}}
}
public int CompareTo(object obj) {
return this.CompareTo((IdInfo)obj);
}
public int CompareTo(object obj, System.Collections.IComparer comp) {
var tupledArg = (IdInfo)obj;
if ((object)tupledArg == null) {return 1;} else {
var c0 = this.idValue.CompareTo((tupledArg).idValue);
if (c0 < 0) {return c0;} else {if (c0 > 0) {return c0;} else {return Api.CompareIdInfoWith(comp,this,tupledArg,null);}}}
}
public int GetHashCode(System.Collections.IEqualityComparer comp) {
return Api.GetIdInfoHash(comp,this,null);
}
public override sealed int GetHashCode() {
return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
}
/// <summary>
/// Id, groupId, deviceId and groupName are compared first as a fast rejection before the full
/// structural comparison with the supplied comparer.
/// </summary>
public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
var i = obj as IdInfo; if (i != null){
if (this.idValue == (i).idValue) {
if (this.groupIdValue == (i).groupIdValue) {
if (this.deviceIdValue == (i).deviceIdValue) {
if (string.Equals(this.groupNameValue,(i).groupNameValue)) {
return Api.IdInfoEqualsWith(this,i,comp,null);
} else {return false;}
} else {return false;}
} else {return false;}
} else {return false;}
} else {return false;}}
/// <summary>
/// Id, groupId and deviceId are checked first before the full comparison, so records that differ in
/// these fields are rejected cheaply.
/// </summary>
public bool Equals(IdInfo obj) {
if (obj != null) {
if (this.idValue == (obj).idValue) {
if (this.groupIdValue == (obj).groupIdValue) {
if (this.deviceIdValue == (obj).deviceIdValue) {
return Api.IdInfoEquals(this,obj,null);
} else {return false;}
} else {return false;}
} else {return false;}
} else {return false;}}
public override sealed bool Equals(object obj) {
var tupledArg = obj as IdInfo;
if (tupledArg != null) {
return this.Equals((IdInfo)tupledArg);
} else {return false;}
}
}
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed partial class MonitorData:
IEquatable<MonitorData>, IComparable<MonitorData>, IComparable, System.Collections.IStructuralEquatable, System.Collections.IStructuralComparable{
/// <summary>
/// These fields are not readonly, unlike those of IdInfo, so code within the assembly can change a
/// MonitorData after it is built.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string oidValue, oidDescriptionValue, ruleAlertValue, ruleDescValue;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal bool ruleEnabledValue;
[CompilationMapping(SourceConstructFlags.Field, 0)]
public string Oid{get{return this.oidValue;}}
[CompilationMapping(SourceConstructFlags.Field, 1)]
public string oidDescription{get{return this.oidDescriptionValue;}}
[CompilationMapping(SourceConstructFlags.Field, 2)]
public string ruleAlert{get{return this.ruleAlertValue;}}
[CompilationMapping(SourceConstructFlags.Field, 3)]
public string ruleDesc{get{return this.ruleDescValue;}}
[CompilationMapping(SourceConstructFlags.Field, 4)]
public bool ruleEnabled{get{return this.ruleEnabledValue;}}
}
}
}
