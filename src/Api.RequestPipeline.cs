/*
 * Turns a JSON monitoring document into a flat list of SNMP requests, runs each request through a
 * chain of validation stages and numbers the results; it also wraps an asynchronous UDP receive.
 * Parsing walks the document's groups, then each group's devices, then each device's monitors. It
 * builds one request per monitor, or one bare request for a device with no monitors, and the
 * device's SNMP version picks the request case. Validation stages come in pairs: one checks a
 * plain request, and a matching bind stage feeds a two-track result into that check. Composition
 * stages chain a first stage and then a second. RequestStamper and StampAllRequests then give
 * every request in a list its 1-based position as its id.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using AlveNix.Cag.Common.NetworkMonitoring;

namespace Snmp
{
	public static partial class Api
	{
		/// <summary>
		/// Continuation run once the asynchronous receive completes. It calls the end-receive
		/// function with the shared endpoint cell, then pairs the returned bytes with whatever
		/// endpoint that cell holds afterwards.
		/// </summary>
		[Serializable]
		internal class ReceiveContinuation : FSharpFunc<FSharpFunc<FSharpRef<IPEndPoint>, byte[]>, FSharpAsync<Tuple<byte[], IPEndPoint>>>
		{
			/// <summary>
			/// The end-receive function is given this cell and its contents are read back
			/// afterwards, so it must be the same cell the receive was started with.
			/// </summary>
			public FSharpRef<IPEndPoint> endPointRef;
			internal ReceiveContinuation(FSharpRef<IPEndPoint> endPointRef)
			{
				this.endPointRef = endPointRef;
			}
			public override FSharpAsync<Tuple<byte[], IPEndPoint>> Invoke(FSharpFunc<FSharpRef<IPEndPoint>, byte[]> endReceive)
			{
				// C# evaluates constructor arguments left to right, so endReceive runs before
				// endPointRef.contents is read. Reversing the two would return the endpoint as it
				// was before the receive finished.
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Tuple<byte[], IPEndPoint>>(new Tuple<byte[], IPEndPoint>(endReceive.Invoke(endPointRef), endPointRef.contents));
			}
		}
		/// <summary>
		/// Deferred receive on the captured UdpClient. Nothing happens until Invoke runs, and each
		/// run starts a new begin/end receive that yields the datagram bytes with the endpoint
		/// recorded for it.
		/// </summary>
		internal class UdpReceiveDelayClosure : FSharpFunc<Unit, FSharpAsync<Tuple<byte[], IPEndPoint>>>
		{
			public UdpClient @this;
			public IPEndPoint fromEndPoint;
			internal UdpReceiveDelayClosure(UdpClient @this, IPEndPoint fromEndPoint)
			{
				this.@this = @this;
				this.fromEndPoint = fromEndPoint;
			}
			public override FSharpAsync<Tuple<byte[], IPEndPoint>> Invoke(Unit unitVar)
			{
				// A new cell per Invoke keeps repeated or overlapping runs from sharing one
				// endpoint; fromEndPoint is only the starting value.
				FSharpRef<IPEndPoint> endPointRef = new FSharpRef<IPEndPoint>(fromEndPoint);
				FSharpFunc<IAsyncResult, FSharpFunc<FSharpRef<IPEndPoint>, byte[]>> endReceive = new Api.EndReceiveFunc(this.@this);
				// The end function passed to FromBeginEnd returns another function rather than
				// bytes, and ReceiveContinuation applies that function to the cell. The null
				// argument means no cancel action is supplied.
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<FSharpFunc<FSharpRef<IPEndPoint>, byte[]>, Tuple<byte[], IPEndPoint>>(FSharpAsync.FromBeginEnd<FSharpFunc<FSharpRef<IPEndPoint>, byte[]>>(new Api.BeginReceiveFunc(this.@this), endReceive, null), new Api.ReceiveContinuation(endPointRef));
			}
		}
		/// <summary>
		/// The three parse closures wrap the string in its V3 type and always return Some, so no
		/// string is turned into None at this step.
		/// </summary>
		[Serializable]
		internal class ParseV3UserClosure : FSharpFunc<string, FSharpOption<Api.V3Username>>
		{
			internal ParseV3UserClosure() { }
			public override FSharpOption<Api.V3Username> Invoke(string s)
			{
				return FSharpOption<Api.V3Username>.Some(Api.V3Username.NewV3Username(s));
			}
		}
		/// <summary>
		/// Same shape as ParseV3UserClosure, for passwords.
		/// </summary>
		[Serializable]
		internal class ParseV3PasswordClosure : FSharpFunc<string, FSharpOption<Api.V3Password>>
		{
			internal ParseV3PasswordClosure() { }
			public override FSharpOption<Api.V3Password> Invoke(string s)
			{
				return FSharpOption<Api.V3Password>.Some(Api.V3Password.NewV3Password(s));
			}
		}
		/// <summary>
		/// Same shape as ParseV3UserClosure, for encryption keys.
		/// </summary>
		[Serializable]
		internal class ParseV3EncryptionKeyClosure : FSharpFunc<string, FSharpOption<Api.V3EncryptionKey>>
		{
			internal ParseV3EncryptionKeyClosure() { }
			public override FSharpOption<Api.V3EncryptionKey> Invoke(string s)
			{
				return FSharpOption<Api.V3EncryptionKey>.Some(Api.V3EncryptionKey.NewV3EncryptionKey(s));
			}
		}
		/// <summary>
		/// Builds the request for one monitor of the device at
		/// document.Groups[groupIndex].Devices[deviceIndex]. It returns a sequence of zero or one
		/// items so that DeviceRequests can flatten the results with Concat.
		/// </summary>
		internal class MonitorRequests : FSharpFunc<SnmpMonitorStruct, IEnumerable<Api.Request>>
		{
			public SnmpDocumentStruct document;
			public int groupIndex;
			public int deviceIndex;
			internal MonitorRequests(SnmpDocumentStruct document, int groupIndex, int deviceIndex)
			{
				this.document = document;
				this.groupIndex = groupIndex;
				this.deviceIndex = deviceIndex;
			}
			public override IEnumerable<Api.Request> Invoke(SnmpMonitorStruct monitor)
			{
				Api.IdInfo idInfo = Api.createIdInfo(groupIndex, deviceIndex, document.Groups[groupIndex], document.Groups[groupIndex].Devices[deviceIndex]);
				// The last argument is the negation of DontEvaluate, so a rule with DontEvaluate =
				// true yields MonitorData whose last field is false.
				Api.MonitorData monitorData = new Api.MonitorData(monitor.OID, monitor.Name, monitor.Rule.AlertIf, monitor.Rule.Description, !monitor.Rule.DontEvaluate);
				SnmpVersion version = document.Groups[groupIndex].Devices[deviceIndex].SnmpVersion;
				switch (version)
				{
					case (SnmpVersion.V1):
						return SeqModule.Singleton<Api.Request>(Api.Request.NewV1Request(new Api.V1RequestData(idInfo, FSharpOption<Api.MonitorData>.Some(monitorData), Api.stringOption(document.Groups[groupIndex].Devices[deviceIndex].Community))));
					case (SnmpVersion.V2):
						return SeqModule.Singleton<Api.Request>(Api.Request.NewV2Request(new Api.V2RequestData(idInfo, FSharpOption<Api.MonitorData>.Some(monitorData), Api.stringOption(document.Groups[groupIndex].Devices[deviceIndex].Community))));
					// V1 and V2 carry the device's community string. V3 instead carries the
					// context string and security data built from the device, with null (None) as
					// the last field.
					case (SnmpVersion.V3):
						return SeqModule.Singleton<Api.Request>(Api.Request.NewV3Request(new Api.V3RequestData(idInfo, FSharpOption<Api.MonitorData>.Some(monitorData), Api.stringOption(document.Groups[groupIndex].Devices[deviceIndex].Context), Api.createV3SecurityData(document.Groups[groupIndex].Devices[deviceIndex]), null)));
					// A version outside V1–V3 yields no request, so such a monitor is dropped
					// without an error.
					default:
						return SeqModule.Empty<Api.Request>();
				}
			}
		}
		/// <summary>
		/// Expands one device index of the captured group into that device's requests.
		/// </summary>
		internal class DeviceRequests : FSharpFunc<int, IEnumerable<Api.Request>>
		{
			public SnmpDocumentStruct document;
			public int groupIndex;
			internal DeviceRequests(SnmpDocumentStruct document, int groupIndex)
			{
				this.document = document;
				this.groupIndex = groupIndex;
			}
			public override IEnumerable<Api.Request> Invoke(int deviceIndex)
			{
				// A device with no monitors still produces exactly one request, with null (None)
				// monitor data, so the device still appears in the output.
				if (document.Groups[groupIndex].Devices[deviceIndex].Monitors.Count == 0)
				{
					Api.IdInfo idInfo = Api.createIdInfo(groupIndex, deviceIndex, document.Groups[groupIndex], document.Groups[groupIndex].Devices[deviceIndex]);
					SnmpVersion version = document.Groups[groupIndex].Devices[deviceIndex].SnmpVersion;
					switch (version)
					{
						case (SnmpVersion.V1):
							return SeqModule.Singleton<Api.Request>(Api.Request.NewV1Request(new Api.V1RequestData(idInfo, null, Api.stringOption(document.Groups[groupIndex].Devices[deviceIndex].Community))));
						case (SnmpVersion.V2):
							return SeqModule.Singleton<Api.Request>(Api.Request.NewV2Request(new Api.V2RequestData(idInfo, null, Api.stringOption(document.Groups[groupIndex].Devices[deviceIndex].Community))));
						case (SnmpVersion.V3):
							return SeqModule.Singleton<Api.Request>(Api.Request.NewV3Request(new Api.V3RequestData(idInfo, null, Api.stringOption(document.Groups[groupIndex].Devices[deviceIndex].Context), Api.createV3SecurityData(document.Groups[groupIndex].Devices[deviceIndex]), null)));
						default:
							return SeqModule.Empty<Api.Request>();
					}
				}
				FSharpFunc<SnmpMonitorStruct, IEnumerable<Api.Request>> monitorRequests = new Api.MonitorRequests(document, groupIndex, deviceIndex);
				IEnumerable<SnmpMonitorStruct> monitors = document.Groups[groupIndex].Devices[deviceIndex].Monitors;
				// Otherwise each monitor gives zero or one request, concatenated lazily in monitor
				// order. For example, 3 monitors on a V2 device give 3 V2 requests, and on an
				// unknown version they give none.
				return SeqModule.Concat<IEnumerable<Api.Request>, Api.Request>(SeqModule.Map<SnmpMonitorStruct, IEnumerable<Api.Request>>(monitorRequests, monitors));
			}
		}
		/// <summary>
		/// Expands one group index into the requests of all its devices, in device order.
		/// </summary>
		internal class GroupRequests : FSharpFunc<int, IEnumerable<Api.Request>>
		{
			public SnmpDocumentStruct document;
			internal GroupRequests(SnmpDocumentStruct document)
			{
				this.document = document;
			}
			public override IEnumerable<Api.Request> Invoke(int groupIndex)
			{
				FSharpFunc<int, IEnumerable<Api.Request>> deviceRequests = new Api.DeviceRequests(document, groupIndex);
				// RangeInt32(0, 1, n - 1) is the inclusive range 0..n-1. With 3 devices it gives
				// 0, 1, 2, and with 0 devices it gives 0..-1, which is empty.
				IEnumerable<int> deviceIndexes = Operators.OperatorIntrinsics.RangeInt32(0, 1, document.Groups[groupIndex].Devices.Count - 1);
				return SeqModule.Concat<IEnumerable<Api.Request>, Api.Request>(SeqModule.Map<int, IEnumerable<Api.Request>>(deviceRequests, deviceIndexes));
			}
		}
		/// <summary>
		/// Lazy sequence over every request in a JSON document. Nothing is parsed until the first
		/// GenerateNext, so deserialization errors surface during enumeration, not at construction.
		/// </summary>
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		[SpecialName]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class DocumentRequestSequence : GeneratedSequenceBase<Api.Request>
		{
			/// <summary>
			/// Source text, and the only state GetFreshEnumerator passes on, so every new
			/// enumeration deserializes the document again.
			/// </summary>
			public string json;
			public SnmpDocumentStruct document;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<int, IEnumerable<Api.Request>> groupRequests;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public IEnumerable<int> sources;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public int position;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public Api.Request current;
			public DocumentRequestSequence(string json, SnmpDocumentStruct document, FSharpFunc<int, IEnumerable<Api.Request>> groupRequests, IEnumerable<int> sources, int position, Api.Request current)
			{
				this.json = json;
				this.document = document;
				this.groupRequests = groupRequests;
				this.sources = sources;
				this.position = position;
				this.current = current;
			}
			public override int GenerateNext(ref IEnumerable<Api.Request> next)
			{
				// Returning 2 tells the base class to continue with the sequence placed in next,
				// and returning 0 ends enumeration. Every item comes from next, so current is
				// never set to a request here.
				switch (position)
				{
					// Reached again once next is exhausted. It drops the document and helpers so
					// they can be collected, then marks the sequence finished.
					case (1):
						this.sources = null;
						this.groupRequests = null;
						this.document = null;
						this.position = 2;
						break;
					case (2):
						break;
					default:
						this.document = Newtonsoft.Json.JsonConvert.DeserializeObject<SnmpDocumentStruct>(this.json);
						this.groupRequests = new Api.GroupRequests(this.document);
						// Same inclusive range as for devices, so a document with no groups yields
						// an empty sequence.
						this.sources = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.document.Groups.Count - 1);
						this.position = 1;
						next = SeqModule.Concat<IEnumerable<Api.Request>, Api.Request>(SeqModule.Map<int, IEnumerable<Api.Request>>(this.groupRequests, this.sources));
						return 2;
				}
				this.current = null;
				return 0;
			}
			/// <summary>
			/// Close jumps straight to the finished state, so any later GenerateNext returns 0.
			/// </summary>
			public override void Close()
			{
				this.position = 2;
			}
			public override bool CheckClose
			{
				get
				{
					return false;
				}
			}
			[DebuggerNonUserCode]
			public override Api.Request LastGenerated
			{
				get
				{
					return this.current;
				}
			}
			[DebuggerNonUserCode]
			public override IEnumerator<Api.Request> GetFreshEnumerator()
			{
				// A fresh enumerator starts at position 0 with only the JSON, so separate
				// enumerations share no parsed state.
				return new Api.DocumentRequestSequence(this.json, null, null, null, 0, null);
			}
		}
		/// <summary>
		/// Parses a JSON document into a complete list. This forces the whole document to be
		/// deserialized and every request to be built before the call returns.
		/// </summary>
		[Serializable]
		internal class RequestParser : FSharpFunc<string, FSharpList<Api.Request>>
		{
			internal RequestParser() { }
			public override FSharpList<Api.Request> Invoke(string s)
			{
				return SeqModule.ToList<Api.Request>(new Api.DocumentRequestSequence(s, null, null, null, 0, null));
			}
		}
		/// <summary>
		/// Gets the optional monitor data of a validated request by first unwrapping the request
		/// with GetRequest.
		/// </summary>
		[Serializable]
		internal class MonitorDataExtractor : FSharpFunc<Api.ValidatedRequest, FSharpOption<Api.MonitorData>>
		{
			internal MonitorDataExtractor() { }
			public override FSharpOption<Api.MonitorData> Invoke(Api.ValidatedRequest validatedRequest)
			{
				return Api.GetRequestData(Api.GetRequest(validatedRequest));
			}
		}
		/// <summary>
		/// Plain OID check on one request; BindOIDStage lifts it onto two-track values.
		/// </summary>
		[Serializable]
		internal class ValidateOIDStage : FSharpFunc<Api.Request, Api.ValidatedRequest>
		{
			internal ValidateOIDStage() { }
			public override Api.ValidatedRequest Invoke(Api.Request r)
			{
				return Api.ValidateOID(r);
			}
		}
		/// <summary>
		/// Every bind stage has the same shape: it holds a check on a plain request and applies it
		/// to a two-track value through Api.bind, so checks can be chained one after another.
		/// </summary>
		[Serializable]
		internal class BindOIDStage : FSharpFunc<Api.ValidatedRequest, Api.ValidatedRequest>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Api.Request, Api.ValidatedRequest> switchFunction;
			internal BindOIDStage(FSharpFunc<Api.Request, Api.ValidatedRequest> switchFunction)
			{
				this.switchFunction = switchFunction;
			}
			public override Api.ValidatedRequest Invoke(Api.ValidatedRequest twoTrackInput)
			{
				return Api.bind(switchFunction, twoTrackInput);
			}
		}
		/// <summary>
		/// Starts a chain: the IP check runs on the raw request and its result goes to nextStep, so
		/// the IP check comes before every later stage.
		/// </summary>
		[Serializable]
		internal class ValidateIPStage : FSharpFunc<Api.Request, Api.ValidatedRequest>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Api.ValidatedRequest, Api.ValidatedRequest> nextStep;
			internal ValidateIPStage(FSharpFunc<Api.ValidatedRequest, Api.ValidatedRequest> nextStep)
			{
				this.nextStep = nextStep;
			}
			public override Api.ValidatedRequest Invoke(Api.Request request)
			{
				return this.nextStep.Invoke(Api.ValidateIP(request));
			}
		}
		[Serializable]
		internal class ValidateV3SecurityStage : FSharpFunc<Api.Request, Api.ValidatedRequest>
		{
			internal ValidateV3SecurityStage() { }
			public override Api.ValidatedRequest Invoke(Api.Request r)
			{
				return Api.ValidateV3SecurityData(r);
			}
		}
		[Serializable]
		internal class BindV3SecurityStage : FSharpFunc<Api.ValidatedRequest, Api.ValidatedRequest>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Api.Request, Api.ValidatedRequest> switchFunction;
			internal BindV3SecurityStage(FSharpFunc<Api.Request, Api.ValidatedRequest> switchFunction)
			{
				this.switchFunction = switchFunction;
			}
			public override Api.ValidatedRequest Invoke(Api.ValidatedRequest twoTrackInput)
			{
				return Api.bind(switchFunction, twoTrackInput);
			}
		}
		/// <summary>
		/// The composition stages (this one, TwoTrackSwitchStage and ValidationPipeline) run first
		/// on the request, then run second on its result. How they are nested sets the order of the
		/// checks.
		/// </summary>
		[Serializable]
		internal class TwoTrackCombineStage : FSharpFunc<Api.Request, Api.ValidatedRequest>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Api.Request, Api.ValidatedRequest> first;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Api.ValidatedRequest, Api.ValidatedRequest> second;
			internal TwoTrackCombineStage(FSharpFunc<Api.Request, Api.ValidatedRequest> first, FSharpFunc<Api.ValidatedRequest, Api.ValidatedRequest> second)
			{
				this.first = first;
				this.second = second;
			}
			public override Api.ValidatedRequest Invoke(Api.Request request)
			{
				return this.second.Invoke(this.first.Invoke(request));
			}
		}
		[Serializable]
		internal class ValidateEnabledStage : FSharpFunc<Api.Request, Api.ValidatedRequest>
		{
			internal ValidateEnabledStage() { }
			public override Api.ValidatedRequest Invoke(Api.Request r)
			{
				return Api.ValidateEnabled(r);
			}
		}
		[Serializable]
		internal class BindEnabledStage : FSharpFunc<Api.ValidatedRequest, Api.ValidatedRequest>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Api.Request, Api.ValidatedRequest> switchFunction;
			internal BindEnabledStage(FSharpFunc<Api.Request, Api.ValidatedRequest> switchFunction)
			{
				this.switchFunction = switchFunction;
			}
			public override Api.ValidatedRequest Invoke(Api.ValidatedRequest twoTrackInput)
			{
				return Api.bind(switchFunction, twoTrackInput);
			}
		}
		[Serializable]
		internal class TwoTrackSwitchStage : FSharpFunc<Api.Request, Api.ValidatedRequest>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Api.Request, Api.ValidatedRequest> first;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Api.ValidatedRequest, Api.ValidatedRequest> second;
			internal TwoTrackSwitchStage(FSharpFunc<Api.Request, Api.ValidatedRequest> first, FSharpFunc<Api.ValidatedRequest, Api.ValidatedRequest> second)
			{
				this.first = first;
				this.second = second;
			}
			public override Api.ValidatedRequest Invoke(Api.Request request)
			{
				return this.second.Invoke(this.first.Invoke(request));
			}
		}
		/// <summary>
		/// Checks the request against the captured filter through ValidatePlatformDeviceUID.
		/// </summary>
		[Serializable]
		internal class ApiCallFilterStage : FSharpFunc<Api.Request, Api.ValidatedRequest>
		{
			/// <summary>
			/// Set once at construction; every request this stage sees is checked against the same
			/// filter.
			/// </summary>
			public Api.ApiCallFilter apiCallFilter;
			internal ApiCallFilterStage(Api.ApiCallFilter apiCallFilter)
			{
				this.apiCallFilter = apiCallFilter;
			}
			public override Api.ValidatedRequest Invoke(Api.Request r)
			{
				return Api.ValidatePlatformDeviceUID(apiCallFilter, r);
			}
		}
		[Serializable]
		internal class BindApiCallFilterStage : FSharpFunc<Api.ValidatedRequest, Api.ValidatedRequest>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Api.Request, Api.ValidatedRequest> switchFunction;
			internal BindApiCallFilterStage(FSharpFunc<Api.Request, Api.ValidatedRequest> switchFunction)
			{
				this.switchFunction = switchFunction;
			}
			public override Api.ValidatedRequest Invoke(Api.ValidatedRequest twoTrackInput)
			{
				return Api.bind(switchFunction, twoTrackInput);
			}
		}
		[Serializable]
		internal class ValidationPipeline : FSharpFunc<Api.Request, Api.ValidatedRequest>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Api.Request, Api.ValidatedRequest> first;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Api.ValidatedRequest, Api.ValidatedRequest> second;
			internal ValidationPipeline(FSharpFunc<Api.Request, Api.ValidatedRequest> first, FSharpFunc<Api.ValidatedRequest, Api.ValidatedRequest> second)
			{
				this.first = first;
				this.second = second;
			}
			public override Api.ValidatedRequest Invoke(Api.Request request)
			{
				return this.second.Invoke(this.first.Invoke(request));
			}
		}
		/// <summary>
		/// Calls Api.Validate with the captured filter for each request, so the validator is
		/// rebuilt on every call.
		/// </summary>
		[Serializable]
		internal class PlatformFilterMapping : FSharpFunc<Api.Request, Api.ValidatedRequest>
		{
			public Api.ApiCallFilter apiCallFilter;
			internal PlatformFilterMapping(Api.ApiCallFilter apiCallFilter)
			{
				this.apiCallFilter = apiCallFilter;
			}
			public override Api.ValidatedRequest Invoke(Api.Request r)
			{
				return Api.Validate(apiCallFilter).Invoke(r);
			}
		}
		/// <summary>
		/// Applies mapping to every request, returning a list of the same length and order.
		/// </summary>
		[Serializable]
		internal class MapRequestList : FSharpFunc<FSharpList<Api.Request>, FSharpList<Api.ValidatedRequest>>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Api.Request, Api.ValidatedRequest> mapping;
			internal MapRequestList(FSharpFunc<Api.Request, Api.ValidatedRequest> mapping)
			{
				this.mapping = mapping;
			}
			public override FSharpList<Api.ValidatedRequest> Invoke(FSharpList<Api.Request> list)
			{
				return ListModule.Map<Api.Request, Api.ValidatedRequest>(mapping, list);
			}
		}
		/// <summary>
		/// Predicate that matches items whose key equals the key of one fixed value. leftSelector
		/// runs on fixedValue again for every item; its result is not cached.
		/// </summary>
		[Serializable]
		internal class MarryUpPredicate<TInput, TFixed, TKey> : FSharpFunc<TInput, bool>
		{
			public FSharpFunc<TFixed, TKey> leftSelector;
			public FSharpFunc<TInput, TKey> rightSelector;
			public TFixed fixedValue;
			internal MarryUpPredicate(FSharpFunc<TFixed, TKey> leftSelector, FSharpFunc<TInput, TKey> rightSelector, TFixed fixedValue)
			{
				this.leftSelector = leftSelector;
				this.rightSelector = rightSelector;
				this.fixedValue = fixedValue;
			}
			public override bool Invoke(TInput item)
			{
				TKey left = this.leftSelector.Invoke(this.fixedValue);
				TKey right = this.rightSelector.Invoke(item);
				// Uses F# generic equality, so keys compare structurally. For example, two equal
				// strings or tuples match even when they are distinct objects.
				return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<TKey>(left, right);
			}
		}
		/// <summary>
		/// Gives a request a 1-based id. The first IdInfo field becomes index + 1, and every other
		/// IdInfo field, the monitor data and the version-specific fields are copied unchanged.
		/// </summary>
		[Serializable]
		internal class RequestStamper : OptimizedClosures.FSharpFunc<int, Api.Request, Api.Request>
		{
			internal RequestStamper() { }
			public override Api.Request Invoke(int index, Api.Request request)
			{
				// Any request that is neither V2 nor V3 is handled as V1. V3 copies its context,
				// security and agent engine fields, while V1 and V2 copy the community.
				if (!(request is Api.Request.V2Request))
				{
					if (request is Api.Request.V3Request)
					{
						Api.Request.V3Request v3Request = (Api.Request.V3Request)request;
						Api.V3RequestData v3Data = v3Request.item;
						Api.IdInfo v3IdInfo = v3Data.IdInfoValue;
						return Api.Request.NewV3Request(new Api.V3RequestData(new Api.IdInfo(index + 1, v3IdInfo.groupIdValue, v3IdInfo.deviceIdValue, v3IdInfo.groupNameValue, v3IdInfo.deviceDescValue, v3IdInfo.deviceEnabledValue, v3IdInfo.ipValue, v3IdInfo.versionValue, v3IdInfo.platformDeviceUidValue, v3IdInfo.platformMonitorUidValue, v3IdInfo.sendsEmailValue, v3IdInfo.createsTicketValue, v3IdInfo.severityValue), v3Data.MonitorDataValue, v3Data.ContextValue, v3Data.SecurityValue, v3Data.AgentEngineValue));
					}
					Api.Request.V1Request v1Request = (Api.Request.V1Request)request;
					Api.V1RequestData v1Data = v1Request.item;
					Api.IdInfo v1IdInfo = v1Data.IdInfoValue;
					return Api.Request.NewV1Request(new Api.V1RequestData(new Api.IdInfo(index + 1, v1IdInfo.groupIdValue, v1IdInfo.deviceIdValue, v1IdInfo.groupNameValue, v1IdInfo.deviceDescValue, v1IdInfo.deviceEnabledValue, v1IdInfo.ipValue, v1IdInfo.versionValue, v1IdInfo.platformDeviceUidValue, v1IdInfo.platformMonitorUidValue, v1IdInfo.sendsEmailValue, v1IdInfo.createsTicketValue, v1IdInfo.severityValue), v1Data.MonitorDataValue, v1Data.CommunityValue));
				}
				Api.Request.V2Request v2Request = (Api.Request.V2Request)request;
				Api.V2RequestData v2Data = v2Request.item;
				Api.IdInfo v2IdInfo = v2Data.IdInfoValue;
				return Api.Request.NewV2Request(new Api.V2RequestData(new Api.IdInfo(index + 1, v2IdInfo.groupIdValue, v2IdInfo.deviceIdValue, v2IdInfo.groupNameValue, v2IdInfo.deviceDescValue, v2IdInfo.deviceEnabledValue, v2IdInfo.ipValue, v2IdInfo.versionValue, v2IdInfo.platformDeviceUidValue, v2IdInfo.platformMonitorUidValue, v2IdInfo.sendsEmailValue, v2IdInfo.createsTicketValue, v2IdInfo.severityValue), v2Data.MonitorDataValue, v2Data.CommunityValue));
			}
		}
		/// <summary>
		/// MapIndexed passes 0-based positions to the curried mapping, so a list [a; b; c] comes
		/// back with ids 1, 2, 3, replacing any ids set earlier.
		/// </summary>
		[Serializable]
		internal class StampAllRequests : FSharpFunc<FSharpList<Api.Request>, FSharpList<Api.Request>>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<int, FSharpFunc<Api.Request, Api.Request>> mapping;
			internal StampAllRequests(FSharpFunc<int, FSharpFunc<Api.Request, Api.Request>> mapping)
			{
				this.mapping = mapping;
			}
			public override FSharpList<Api.Request> Invoke(FSharpList<Api.Request> list)
			{
				return ListModule.MapIndexed<Api.Request, Api.Request>(this.mapping, list);
			}
		}
	}
}
