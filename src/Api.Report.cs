/*
 * Produces a JSON report from SNMP poll results. evaluateResults attaches an evaluation to each
 * pair of a validated request and an optional response packet: it tests the first varbind's value
 * against the request's alert rule. buildMonitorStruct and applyV3Settings turn one such triple
 * into a monitor record, and applyV3Settings also copies SNMPv3 context and security settings onto
 * a device record. serialize groups the triples into SnmpGroupStruct values and writes them as
 * indented JSON. IdInfo and MonitorData are immutable-looking records that carry request identity
 * and per-OID rule data.
 */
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
/// Builds the evaluation for one response by checking packet p against request r, and returns i's
/// two items with the result as the third. A rule text that fails to parse gives EvaluatedError
/// "Parse Error". A reading of a supported type gives EvaluatedOK carrying the test's boolean. Any
/// other type gives EvaluatedError naming that type.
/// </summary>
internal static Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>> evaluateResult(Tuple<ValidatedRequest,FSharpOption<SnmpPacket>> i,Request r,SnmpPacket p,Unit unitVar){
// Only the first varbind of the response is evaluated; any further varbinds in the packet are
// ignored. Reading VbList[0] assumes the PDU carries at least one varbind.
var reading = p.Pdu.VbList[0].Value;
// The same alert text and description end up in every result, so a caller can report which rule
// produced an outcome even when it failed to parse.
Rule rule = new Rule(GetGoodRequestData(r).ruleAlert,GetGoodRequestData(r).ruleDesc);
// The result is an F# option, and None is represented as null, so the null check below is the
// parse-failure path. On success, Item1 is the operator and Item2 is the value to compare against.
var parsed = Evaluation.parse(rule.AlertIfText);
{if(parsed == null){
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedError(rule,"Parse Error")));
}else{
// Integer32, UInteger32 and Counter64 are all widened to a Float before testing. For example, an
// Integer32 reading of 42 is tested as Float 42.0 against the parsed base value. Only OctetString
// is compared as a string.
if(reading is Integer32){
var value = (Integer32)reading;
Op op = parsed.Value.Item1; SnmpValue baseValue = parsed.Value.Item2;
if(Evaluation.test(op,baseValue,SnmpValue.NewFloat(value.Value))){
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(rule,true)));
}else{
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(rule,false)));}
}else{
if(reading is UInteger32){
var value = (UInteger32)reading;
Op op = parsed.Value.Item1; SnmpValue baseValue = parsed.Value.Item2;
if(Evaluation.test(op,baseValue,SnmpValue.NewFloat(value.Value))){
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(rule,true)));
}else{
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(rule,false)));}
}else{
if(reading is Counter64){
var value = (Counter64)reading;
Op op = parsed.Value.Item1; SnmpValue baseValue = parsed.Value.Item2;
if(Evaluation.test(op,baseValue,SnmpValue.NewFloat(value.Value))){
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(rule,true)));
}else{
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(rule,false)));}
}else{
if(reading is OctetString){
var value = (OctetString)reading;
Op op = parsed.Value.Item1; SnmpValue baseValue = parsed.Value.Item2;
// The string form of the OctetString is compared, not its raw bytes.
if(Evaluation.test(op,baseValue,SnmpValue.NewString(value.ToString()))){
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(rule,true)));
}else{
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedOK(rule,false)));}
}else{
// The error text is "Unknown type - " followed by what safeToType reports for the reading. The
// result is still wrapped in Some, so every input yields an evaluation.
return Tuple.Create(i.Item1,i.Item2,FSharpOption<Evaluation.EvaluationResult>.Some(Evaluation.EvaluationResult.NewEvaluatedError(rule,PrintfModule.PrintFormatToStringThen<FSharpFunc<string,string>>(new PrintfFormat<FSharpFunc<string,string>,Unit,string,string,string>("Unknown type - %s")).Invoke(safeToType<AsnType>(reading)))));}
}
}
}
}}
}
/// <summary>
/// Maps every pair in order through EvaluateResultClosure, so the output list has the same length
/// and order as the input.
/// </summary>
public static FSharpList<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>> evaluateResults(FSharpList<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>>> results){
return ListModule.Map<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>>,Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>>(new EvaluateResultClosure(),results);
}
/// <summary>
/// req must be Some, because req.Value is read without a check. pack and eval may be None (null),
/// and then Current, Error and InAlert are left unset. DontEvaluate is the inverse of ruleEnabled.
/// </summary>
internal static FSharpOption<SnmpMonitorStruct> buildMonitorStruct(FSharpOption<MonitorData> req,FSharpOption<SnmpPacket> pack,FSharpOption<Evaluation.EvaluationResult> eval,Unit unitVar){
var monitorData = req.Value;
var monitor = new SnmpMonitorStruct();
monitor.Name = monitorData.oidDescription;
monitor.OID = monitorData.Oid;
var rule = new SnmpRuleStruct();
monitor.Rule = rule;
rule.Description = monitorData.ruleDesc;
rule.AlertIf = monitorData.ruleAlert;
rule.DontEvaluate = !monitorData.ruleEnabled;
{if(pack != null){
var pdu = pack.Value.Pdu;
if(pdu != null){
// Only the first varbind is shown. An empty varbind list leaves Current unset instead of failing.
if(pdu.VbCount > 0){
var oid = pdu.VbList[0].Oid.ToString();
// When the first varbind's OID equals this fixed OID, Current is reported as "Unknown Context"
// instead of the varbind's value.
if(string.Equals(oid,"1.3.6.1.6.3.12.1.5.0")){
rule.Current = "Unknown Context";
}else{
rule.Current = pdu.VbList[0].Value.ToString();}
}
}}
}
{if(eval != null){
var result = eval.Value;
// Any result that is not EvaluatedError is cast to EvaluatedOK. Its boolean becomes InAlert, and
// error results fill only Error.
if(result is Evaluation.EvaluationResult.EvaluatedError){
var error = (Evaluation.EvaluationResult.EvaluatedError)result;
rule.Error = error.item2;
}else{
var ok = (Evaluation.EvaluationResult.EvaluatedOK)result;
rule.InAlert = ok.item2;}
}}
return FSharpOption<SnmpMonitorStruct>.Some(monitor);
}
/// <summary>
/// matchValue must be a Request.V3Request, or the cast throws. The method mutates device in place
/// and then builds the monitor from the V3 request's own monitor data, with i's packet and
/// evaluation.
/// </summary>
internal static FSharpOption<SnmpMonitorStruct> applyV3Settings(SnmpDeviceStruct device,Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>> i,Request matchValue,Unit unitVar){
var v3RequestData = ((Request.V3Request)matchValue).item;
var context = v3RequestData.ContextValue;
{if(context != null){
device.Context = context.Value;
}}
var security = v3RequestData.SecurityValue;
// Each security level sets a growing set of fields. Username sets only the user. Authorization
// adds the password and authentication. Privacy further adds the encryption key and encryption.
if(security is V3SecurityData.Username){
var username = (V3SecurityData.Username)security;
device.V3User = username.item.item;
}else{
if(security is V3SecurityData.Authorization){
var authorization = (V3SecurityData.Authorization)security;
device.V3User = authorization.item1.item;
device.V3Password = authorization.item2.item;
device.Authentication = authorization.item3;
}else{
if(security is V3SecurityData.Privacy){
var privacy = (V3SecurityData.Privacy)security;
device.V3User = privacy.item1.item;
device.V3Password = privacy.item2.item;
device.Authentication = privacy.item3;
device.V3EncryptionKey = privacy.item4.item;
device.Encryption = privacy.item5;
}else{
// Any security value not matched above is cast to Unknown. Only the optional user, password and
// key that are present are copied, and Authentication and Encryption are not touched.
var unknown = (V3SecurityData.Unknown)security;
{if(unknown.item1 != null){
device.V3User = unknown.item1.Value.item;
}}
{if(unknown.item2 != null){
device.V3Password = unknown.item2.Value.item;
}}
{if(unknown.item3 != null){
device.V3EncryptionKey = unknown.item3.Value.item;
}}
}}
}
return buildMonitorStruct(v3RequestData.MonitorDataValue,i.Item2,i.Item3,null);
}
/// <summary>
/// Groups the results by the key from GroupIdSelector, reshapes each group, maps it to an
/// SnmpGroupStruct, and writes the document as indented JSON with Version "1".
/// </summary>
public static string serialize(FSharpList<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>> data){
var toCSharpList = new ListConverter();
// Reads from the inside out. First the triples are grouped by the int from GroupIdSelector. Then
// GroupRequestsByDevice splits each group into int-keyed subgroups. Then DeviceGroupMapper turns
// each nested group into an SnmpGroupStruct, using the shared ListConverter.
var groups = SeqModule.Map<Tuple<int,IEnumerable<Tuple<int,IEnumerable<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>>>>>,SnmpGroupStruct>(new DeviceGroupMapper(toCSharpList), SeqModule.Map<Tuple<int,IEnumerable<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>>>,Tuple<int,IEnumerable<Tuple<int,IEnumerable<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>>>>>>(new GroupRequestsByDevice(), SeqModule.GroupBy<Tuple<ValidatedRequest,FSharpOption<SnmpPacket>,FSharpOption<Evaluation.EvaluationResult>>,int>(new GroupIdSelector(), data)));
var document = new SnmpDocumentStruct();
// The mapped sequence is lazy, and the mappers only run when ToList walks it here.
var groupList = SeqModule.ToList<SnmpGroupStruct>(groups);
document.Groups = new List<SnmpGroupStruct>(groupList);
document.Version = "1";
return JsonConvert.SerializeObject(document,Newtonsoft.Json.Formatting.Indented);
}
/// <summary>
/// Record of request identity plus reporting flags. All fields are readonly and set once in the
/// constructor.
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
/// Orders first by Id. Only when Ids are equal does the result depend on Api.CompareIdInfo. A null
/// argument sorts before this instance, because 1 is returned.
/// </summary>
public int CompareTo(IdInfo obj) {
if ((object)obj == null) {return 1;} else {
var c0 = this.idValue.CompareTo((obj).idValue);
if (c0 < 0) {return c0;} else {if (c0 > 0) {return c0;} else {return Api.CompareIdInfo(this,obj,null);}}}
}
/// <summary>
/// A non-IdInfo argument makes the cast throw. A null argument casts to null and returns 1.
/// </summary>
public int CompareTo(object obj) {
return this.CompareTo((IdInfo)obj);
}
/// <summary>
/// Same ordering as CompareTo(IdInfo), but ties are passed with comp to Api.CompareIdInfoWith.
/// </summary>
public int CompareTo(object obj, System.Collections.IComparer comp) {
var other = (IdInfo)obj;
if ((object)other == null) {return 1;} else {
var c0 = this.idValue.CompareTo(other.idValue);
if (c0 < 0) {return c0;} else {if (c0 > 0) {return c0;} else {return Api.CompareIdInfoWith(comp,this,other,null);}}}
}
public int GetHashCode(System.Collections.IEqualityComparer comp) {
return Api.GetIdInfoHash(comp,this,null);
}
/// <summary>
/// Hashes through GenericEqualityComparer, so this hash and GetHashCode(comp) come from the same
/// Api.GetIdInfoHash.
/// </summary>
public override sealed int GetHashCode() {
return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
}
/// <summary>
/// Compares Id, group id, device id and group name in turn, returning false at the first mismatch.
/// Any other field comparison is left to Api.IdInfoEqualsWith.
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
/// Checks only the three integer ids here and passes the rest to Api.IdInfoEquals.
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
/// <summary>
/// Any object that is not an IdInfo, including null, is unequal.
/// </summary>
public override sealed bool Equals(object obj) {
var other = obj as IdInfo;
if (other != null) {
return this.Equals(other);
} else {return false;}
}
}
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed partial class MonitorData:
IEquatable<MonitorData>, IComparable<MonitorData>, IComparable, System.Collections.IStructuralEquatable, System.Collections.IStructuralComparable{
/// <summary>
/// Unlike IdInfo, these backing fields are not readonly, so code in the same assembly can assign
/// them after construction.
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
