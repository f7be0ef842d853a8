using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using SnmpSharpNet;
using System.Text;
using AlveNix.Cag.Common.NetworkMonitoring;
using System.Threading;
using Newtonsoft.Json;

namespace Snmp
{
    public static partial class Api
    {
        /// <summary>
        /// Sends byte array to specified host end point. Wraps begin/end send in an Async calculation
        /// </summary>
        /// <param name="this" type="UdpClient">UdpClient to send.</param>
        /// <param name="bytes" type="byte[]">Byte array to be sent via UdpClient.</param>
        /// <param name="toEndPoint" type="IPEndPoint">Host end point byte[] is being sent to.</param>
        /// <returns>The number of bytes sent.</returns>
        public static FSharpAsync<int> SendAsync(System.Net.Sockets.UdpClient @this, byte[] bytes, System.Net.IPEndPoint toEndPoint)
        {
            // FromBeginEnd starts the send only when the async is run, and the end closure gives
            // back the number of bytes sent.
            return FSharpAsync.FromBeginEnd<int>(new UdpSendBeginClosure(@this, bytes, toEndPoint), new UdpSendEndClosure(@this), null);
        }

        /// <summary>
        /// Receives byte array from specified host end point in an Async calculation.
        /// </summary>
        /// <returns>Async of byte array with host end poing that bytes were received from.</returns>
        /// <param name="this" type="UdpClient">UdpClient to receive with.</param>
        /// <param name="fromEndPoint" type="IPEndPoint">Host end point byte[] is being received from.</param>
        public static FSharpAsync<Tuple<byte[], System.Net.IPEndPoint>> ReceiveAsync(System.Net.Sockets.UdpClient @this, System.Net.IPEndPoint fromEndPoint)
        {
            // Delay wraps the receive so nothing is read from the socket until the async is
            // actually run.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<byte[], System.Net.IPEndPoint>>(new UdpReceiveDelayClosure(@this, fromEndPoint));
        }

        /// <summary>
        /// Make an option type from a reference type. null will be translated to None otherwise it will be Some.
        /// </summary>
        /// <typeparam name="a">A reference type.</typeparam>
        /// <param name="s">A reference type</param>
        public static FSharpOption<a> stringOption<a>(a s)
        {
            // Null becomes None, which F# represents as a null FSharpOption; callers therefore
            // test the option against null.
            if (object.ReferenceEquals(s, null))
            {
                // Returning null here is how None is written.
                return null;
            }
            else
            {
                return FSharpOption<a>.Some(s);
            }
        }

        /// <summary>
        /// Takes an SNMP device and determines it's authentication protocol to pick the right credential type.
        /// </summary>
        /// <returns>V3 security data for a snmp device.</returns>
        /// <param name="s">An SNMP devide to create V3 security data.</param>
        public static V3SecurityData createV3SecurityData(SnmpDeviceStruct s)
        {
            FSharpOption<string> username = stringOption(s.V3User);
            FSharpOption<string> password = stringOption(s.V3Password);
            FSharpOption<string> key = stringOption(s.V3EncryptionKey);
            // The branches are tested from most to least complete, so the first one that matches
            // wins. Moving a shorter test higher would hide the richer security levels.
            if (username != null && password != null && key != null)
            {
                return V3SecurityData.NewPrivacy(V3Username.NewV3Username(s.V3User), V3Password.NewV3Password(s.V3Password), s.Authentication, V3EncryptionKey.NewV3EncryptionKey(s.V3EncryptionKey), s.Encryption);
            }
            else if (username != null && password != null)
            {
                return V3SecurityData.NewAuthorization(V3Username.NewV3Username(s.V3User), V3Password.NewV3Password(s.V3Password), s.Authentication);
            }
            else if (username != null && key == null)
            {
                return V3SecurityData.NewUsername(V3Username.NewV3Username(s.V3User));
            }
            else
            {
                // Reached when there is no username, or when there is a username and key but no
                // password. The fields that are present are still kept, and ValidateV3SecurityData
                // treats this case as Bad.
                return V3SecurityData.NewUnknown(OptionModule.Bind<string, V3Username>(new ParseV3UserClosure(), stringOption(s.V3User))
                                            , OptionModule.Bind<string, V3Password>(new ParseV3PasswordClosure(), stringOption(s.V3Password))
                                            , OptionModule.Bind<string, V3EncryptionKey>(new ParseV3EncryptionKeyClosure(), stringOption(s.V3EncryptionKey)));
            }
        }

        /// <summary>
        /// Identifies the request of a device by its place in the document and carries the device's
        /// settings; the id is 0 until AssignID numbers the requests.
        /// </summary>
        /// <returns>Identity info of a device's requests.</returns>
        public static IdInfo createIdInfo(int groupIndex, int deviceIndex, SnmpGroupStruct group, SnmpDeviceStruct device)
        {
            return new IdInfo(0, groupIndex, deviceIndex, group.Name, device.Description, device.Enabled, device.IpAddress, device.SnmpVersion, stringOption(device.PlatformDeviceUid), stringOption(device.PlatformMonitorUid), device.SendsEmail, device.CreatesTicket, device.Severity);
        }

        public static FSharpFunc<string, FSharpList<Request>> Deserialize
        {
            get
            {
                return Requests.RequestFunctions.ParseRequests;
            }
        }

        /// <summary>
        /// Extracts the identity info of a request.
        /// </summary>
        /// <returns>Identity info of a request.</returns>
        /// <param name="request">Request to extract identity info from.</param>
        public static IdInfo GetRequestIdentity(Request request)
        {
            if (request.IsV2Request)
            {
                return ((Request.V2Request)request).item.IdInfoValue;
            }
            else if (request.IsV3Request)
            {
                return ((Request.V3Request)request).item.IdInfoValue;
            }
            else
            {
                return ((Request.V1Request)request).item.IdInfoValue;
            }
        }

        /// <summary>
        /// Extracts the request data of a request. 
        /// </summary>
        /// <returns>Request data if request contains a valid request (holds precesion off OIDs to query info from), None otherwise.</returns>
        /// <param name="request">Request to extract request data from.</param>
        public static FSharpOption<MonitorData> GetRequestData(Request request)
        {
            if (request.IsV2Request)
            {
                return ((Request.V2Request)request).item.MonitorDataValue;
            }
            else if (request.IsV3Request)
            {
                return ((Request.V3Request)request).item.MonitorDataValue;
            }
            else
            {
                return ((Request.V1Request)request).item.MonitorDataValue;
            }
        }

        /// <summary>
        /// The request data of a request known to have it (a Good request with a monitor).
        /// </summary>
        public static MonitorData GetGoodRequestData(Request r)
        {
            return GetRequestData(r).Value;
        }

        /// <summary>
        /// Unwraps a request from ValidatedRequest.
        /// </summary>
        /// <returns>A request.</returns>
        /// <param name="validatedRequest">Request to extract request data from.</param>
        public static Request GetRequest(ValidatedRequest validatedRequest)
        {
            if (validatedRequest.IsBad)
            {
                return ((ValidatedRequest.Bad)validatedRequest).item;
            }
            else
            {
                return ((ValidatedRequest.Good)validatedRequest).item;
            }
        }

        /// <summary>
        /// Extracts the request data of a request. 
        /// </summary>
        /// <returns>Request data if request contains a valid request (holds precesion off OIDs to query info from), None otherwise.</returns>
        public static FSharpFunc<ValidatedRequest, FSharpOption<MonitorData>> GetValidatedRequestData
        {
            get
            {
                return Requests.RequestFunctions.ExtractMonitorData;
            }
        }

        /// <summary>
        /// Unwraps a twoTrackInput, a switchFunction is given to be used to pick the two track to follow.
        /// </summary>
        /// <param name="switchFunction">A function to pick the two track to follow at the end of a two track function if it's good.</param>
        /// <param name="twoTrackInput">The good part of a two track function if theres a result.</param>
        public static ValidatedRequest bind(FSharpFunc<Request, ValidatedRequest> switchFunction, ValidatedRequest twoTrackInput)
        {
            // A Bad input skips switchFunction and is passed on as Bad, so once a request fails
            // one check it is never checked again.
            if (twoTrackInput.IsBad)
            {
                return ValidatedRequest.NewBad(((ValidatedRequest.Bad)twoTrackInput).item);
            }
            else
            {
                return switchFunction.Invoke(((ValidatedRequest.Good)twoTrackInput).item);
            }
        }

        /// <summary>
        /// Determines if an IP address of a request is valid.
        /// </summary>
        /// <returns>Good if it's a valid IP address, Bad otherwise.</returns>
        /// <param name="r">Request to validate.</param>
        public static ValidatedRequest ValidateIP(Request r)
        {
            IdInfo identity = GetRequestIdentity(r);
            System.Net.IPAddress ip = null;
            // Only the bool from TryParse decides the result; the parsed address is thrown away. A
            // null ipValue makes TryParse return false, so the request is Bad.
            if (System.Net.IPAddress.TryParse(identity.ipValue, out ip))
            {
                return ValidatedRequest.NewGood(r);
            }
            else
            {
                return ValidatedRequest.NewBad(r);
            }
        }

        /// <summary>
        /// Determines if an OID of a request is valid, it'll be Bad if it's missing.
        /// </summary>
        /// <returns>Good if it's a valid OID, Bad otherwise.</returns>
        /// <param name="r">Request to validate.</param>
        public static ValidatedRequest ValidateOID(Request r)
        {
            FSharpOption<MonitorData> a = GetRequestData(r);
            if (a != null)
            {
                MonitorData v = a.Value;
                // A null or empty OID string is treated the same as missing data.
                if (string.IsNullOrEmpty(v.oidValue))
                {
                    return ValidatedRequest.NewBad(r);
                }
                else
                {
                    return ValidatedRequest.NewGood(r);
                }
            }
            else
            {
                return ValidatedRequest.NewBad(r);
            }
        }

        /// <summary>
        /// Determines if a request has complete V3 security data, if there is an SNMPv3 request.
        /// </summary>
        /// <returns>Good if request isn't an SNMPv3 request or it has complete security data, Bad if request is an SNMPv3 request with missing security data.</returns>
        /// <param name="r">Request to validate.</param>
        public static ValidatedRequest ValidateV3SecurityData(Request r)
        {
            if (r.IsV3Request)
            {
                V3RequestData v3RequestData = ((Request.V3Request)r).item;
                if (v3RequestData.SecurityValue.IsUnknown)
                {
                    return ValidatedRequest.NewBad(r);
                }
                else
                {
                    return ValidatedRequest.NewGood(r);
                }
            }
            else
            {
                return ValidatedRequest.NewGood(r);
            }
        }

        /// <summary>
        /// Determines if the device of a request is enabled.
        /// </summary>
        /// <returns>Good if the device is enabled, Bad otherwise.</returns>
        /// <param name="r">Request to validate.</param>
        public static ValidatedRequest ValidateEnabled(Request r)
        {
            if (GetRequestIdentity(r).deviceEnabledValue)
            {
                return ValidatedRequest.NewGood(r);
            }
            else
            {
                return ValidatedRequest.NewBad(r);
            }
        }

        /// <summary>
        /// Determines if a request passes the filter of the api call.
        /// </summary>
        /// <returns>Good for every request under AllDevices, and under PlatformDeviceUID for the requests of that device only.</returns>
        /// <param name="apiCallFilter">The filter of the api call.</param>
        /// <param name="r">Request to validate.</param>
        public static ValidatedRequest ValidatePlatformDeviceUID(ApiCallFilter apiCallFilter, Request r)
        {
            if (apiCallFilter.IsPlatformDeviceUID)
            {
                FSharpOption<string> uid = GetRequestIdentity(r).platformDeviceUidValue;
                if (uid != null && string.Equals(uid.Value, ((ApiCallFilter.PlatformDeviceUID)apiCallFilter).item))
                {
                    return ValidatedRequest.NewGood(r);
                }
                else
                {
                    return ValidatedRequest.NewBad(r);
                }
            }
            else
            {
                return ValidatedRequest.NewGood(r);
            }
        }

        /// <summary>
        /// Creates the entire two track pipline to validate a request.
        /// </summary>
        /// <returns>A function to validate a request.</returns>
        /// <param name="apiCallFilter">Determines if a request is ok to send.</param>
        public static FSharpFunc<Request, ValidatedRequest> Validate(ApiCallFilter apiCallFilter)
        {
            // Builds the pipeline from closure objects so the result can be handed over as one
            // FSharpFunc.
            FSharpFunc<Request, ValidatedRequest> validateOID = new ValidateOIDStage();
            FSharpFunc<ValidatedRequest, ValidatedRequest> bindOID = new BindOIDStage(validateOID);
            FSharpFunc<Request, ValidatedRequest> ipThenOID = new ValidateIPStage(bindOID);
            FSharpFunc<Request, ValidatedRequest> validateV3Security = new ValidateV3SecurityStage();
            FSharpFunc<ValidatedRequest, ValidatedRequest> bindV3Security = new BindV3SecurityStage(validateV3Security);
            FSharpFunc<Request, ValidatedRequest> combined = new TwoTrackCombineStage(ipThenOID, bindV3Security);
            FSharpFunc<Request, ValidatedRequest> validateEnabled = new ValidateEnabledStage();
            FSharpFunc<ValidatedRequest, ValidatedRequest> bindEnabled = new BindEnabledStage(validateEnabled);
            FSharpFunc<Request, ValidatedRequest> switched = new TwoTrackSwitchStage(combined, bindEnabled);
            FSharpFunc<Request, ValidatedRequest> apiCallStage = new ApiCallFilterStage(apiCallFilter);
            FSharpFunc<ValidatedRequest, ValidatedRequest> bindApiCallFilter = new BindApiCallFilterStage(apiCallStage);
            // Stages are chained so that each one receives the previous result. The api call
            // filter runs last, so it only sees requests that passed the earlier checks.
            return new ValidationPipeline(switched, bindApiCallFilter);
        }

        /// <summary>
        /// Validates a whole list of requests.
        /// </summary>
        /// <returns>A function from requests to validated requests, in the same order.</returns>
        /// <param name="apiCallFilter">Determines if a request is ok to send.</param>
        public static FSharpFunc<FSharpList<Request>, FSharpList<ValidatedRequest>> ValidateRequests(ApiCallFilter apiCallFilter)
        {
            return new MapRequestList(new PlatformFilterMapping(apiCallFilter));
        }

        public static bool IsV3Request(Request request)
        {
            return request.IsV3Request;
        }

        public static bool IsValid(ValidatedRequest validatedRequest)
        {
            return !validatedRequest.IsBad;
        }

        public static Request UnwrapRequest(ValidatedRequest validatedRequest)
        {
            if (validatedRequest.IsBad)
            {
                return ((ValidatedRequest.Bad)validatedRequest).item;
            }
            else
            {
                return ((ValidatedRequest.Good)validatedRequest).item;
            }
        }

        /// <summary>
        /// Functions as an outerJoin by URI, materializes requests and responses together and missing responses are None.
        /// </summary>
        /// <returns>Requests with their optional responses.</returns>
        /// <param name="seq1">A list of requests to marry with responses.</param>
        /// <param name="f1">Function to compare seq1 and seq2 items, usually compares a property.</param>
        /// <param name="seq2">A list of possible responses to marry with seq1.</param>
        /// <param name="f2">Function to compare seq2 and seq1 items, usually compares a property.</param>
        /// <param name="res">the accumalated result.</param>
        public static FSharpList<Tuple<a, FSharpOption<c>>> marryUp<a, b, c>(FSharpList<a> seq1, FSharpFunc<a, b> f1, IEnumerable<c> seq2, FSharpFunc<c, b> f2, FSharpList<Tuple<a, FSharpOption<c>>> res)
        {
            // Loops instead of recursing so long lists don't grow the stack; it ends on the empty
            // list, whose TailOrNull is null.
            for (;;)
            {
                if (seq1.TailOrNull == null)
                {
                    return res;
                }
                else
                {
                    FSharpList<a> tail = seq1.TailOrNull;
                    a head = seq1.HeadOrDefault;
                    // Takes the first item of seq2 that the predicate accepts, so if several
                    // responses share a key only the first is paired and the rest are dropped.
                    // seq2 is searched again for every request, making the cost the product of the
                    // two lengths.
                    FSharpOption<c> matchValue = SeqModule.TryFind<c>(new MarryUpPredicate<c, a, b>(f1, f2, head), seq2);
                    if (matchValue == null)
                    {
                        // Results are consed onto the front, so the returned list is in reverse
                        // order of seq1 followed by any entries already in res.
                        res = FSharpList<Tuple<a, FSharpOption<c>>>.Cons(new Tuple<a, FSharpOption<c>>(head, null), res);
                    }
                    else
                    {
                        c v = matchValue.Value;
                        res = FSharpList<Tuple<a, FSharpOption<c>>>.Cons(new Tuple<a, FSharpOption<c>>(head, FSharpOption<c>.Some(v)), res);
                    }
                    seq1 = tail;
                }
            }
        }

        public static FSharpFunc<FSharpList<Request>, FSharpList<Request>> AssignID
        {
            get
            {
                return Requests.RequestFunctions.StampRequests;
            }
        }

        internal static FSharpAsync<b> CollectPacketsAsync<b>(FSharpMailboxProcessor<CollectorMsg> inbox, FSharpList<byte[]> packets)
        {
            // packets holds the packets collected so far in this loop.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<b>(new CollectLoopClosure<b>(inbox, packets));
        }

        internal static FSharpAsync<Unit> SendDatagramAsync(System.Net.Sockets.UdpClient udp, byte[] payload, System.Net.IPEndPoint endpoint)
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SendDatagramClosure(udp, payload, endpoint));
        }

        internal static FSharpAsync<Unit> RunAllAsync(IEnumerable<FSharpAsync<Unit>> steps)
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RunAllClosure(steps));
        }

        /// <summary>
        /// pending maps request ids to their pending sends, and received accumulates decoded
        /// results; both are carried through the listen loop.
        /// </summary>
        internal static FSharpAsync<FSharpList<a>> ListenAsync<a>(FSharpFunc<byte[], FSharpOption<Tuple<int, a>>> dec, System.Net.Sockets.UdpClient udp, FSharpMailboxProcessor<CollectorMsg> collector, CancellationTokenSource listenCancel, Stopwatch timer, FSharpMap<int, FSharpAsync<Unit>> pending, FSharpList<a> received)
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<a>>(new ListenLoopClosure<a>(dec, udp, collector, listenCancel, timer, pending, received));
        }

        /// <summary>
        /// Sends a list of requests to their specified hosts in an anonymous object that contains the IP, PORT, and SNMP Packet in the fromEnd properity if it's set.
        /// </summary>
        /// <returns>Results of sent requests. Includes requests parsed from query result.</returns>
        /// <param name="requests">List of requests to process.</param>
        /// <param name="enc">The encoding function of requests to bytes.</param>
        /// <param name="dec">The decoding function of bytes.</param>
        public static FSharpAsync<FSharpList<a>> Send<a>(FSharpList<Request> requests, FSharpFunc<Request, byte[]> enc, FSharpFunc<byte[], FSharpOption<Tuple<int, a>>> dec)
        {
            // dec returns None for bytes it can't decode, and the int in each result is the id
            // used to pair the reply with its request.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<a>>(new SendLoopClosure<a>(requests, enc, dec));
        }

        public static SnmpSharpNet.AuthenticationDigests mapAuthenticationType(SnmpAuth authentication)
        {
            if (authentication == SnmpAuth.MD5)
            {
                return SnmpSharpNet.AuthenticationDigests.MD5;
            }
            else if (authentication == SnmpAuth.SHA)
            {
                return SnmpSharpNet.AuthenticationDigests.SHA1;
            }
            else if (authentication == SnmpAuth.None)
            {
                return SnmpSharpNet.AuthenticationDigests.None;
            }
            else
            {
                // Any SnmpAuth value not listed above is mapped to MD5.
                return SnmpSharpNet.AuthenticationDigests.MD5;
            }
        }

        public static SnmpSharpNet.PrivacyProtocols mapEncyptionType(SnmpEnc encryption)
        {
            if (encryption == SnmpEnc.DES)
            {
                return SnmpSharpNet.PrivacyProtocols.DES;
            }
            else if (encryption == SnmpEnc.AES128)
            {
                return SnmpSharpNet.PrivacyProtocols.AES128;
            }
            else if (encryption == SnmpEnc.AES192)
            {
                return SnmpSharpNet.PrivacyProtocols.AES192;
            }
            else if (encryption == SnmpEnc.AES256)
            {
                return SnmpSharpNet.PrivacyProtocols.AES256;
            }
            else if (encryption == SnmpEnc.TripleDES)
            {
                return SnmpSharpNet.PrivacyProtocols.TripleDES;
            }
            else if (encryption == SnmpEnc.None)
            {
                return SnmpSharpNet.PrivacyProtocols.None;
            }
            else
            {
                // Any SnmpEnc value not listed above is mapped to DES.
                return SnmpSharpNet.PrivacyProtocols.DES;
            }
        }

        /// <summary>
        /// Creates an SNMPv1 packet for a request, with the request's community.
        /// </summary>
        public static SnmpV1Packet createV1Packet(V1RequestData v1RequestData)
        {
            return new SnmpV1Packet(OptionModule.ToObj(v1RequestData.CommunityValue));
        }

        /// <summary>
        /// Creates an SNMPv2c packet for a request, with the request's community.
        /// </summary>
        public static SnmpV2Packet createV2Packet(V2RequestData v2RequestData)
        {
            return new SnmpV2Packet(OptionModule.ToObj(v2RequestData.CommunityValue));
        }

        /// <summary>
        /// Creates an SNMPv3 packet for a request.
        /// </summary>
        /// <returns>A valid SNMPv3 packet for a request.</returns>
        /// <param name="v3RequestData">Request to create SNMPv3 packet from.</param>
        public static SnmpV3Packet createV3Packet(V3RequestData v3RequestData)
        {
            SnmpV3Packet v3Packet = new SnmpV3Packet();
            V3SecurityData securityData = v3RequestData.SecurityValue;
            // If the security data matches none of these branches (Unknown), the packet is
            // returned without any security level set.
            if (securityData.IsUsername)
            {
                V3SecurityData.Username usernameData = (V3SecurityData.Username)securityData;
                string username = usernameData.item.Item;
                // The username is encoded as UTF-8 bytes; the password and key below are encoded
                // the same way.
                v3Packet.NoAuthNoPriv(System.Text.Encoding.UTF8.GetBytes(username));
            }
            else if (securityData.IsAuthorization)
            {
                V3SecurityData.Authorization authorizationData = (V3SecurityData.Authorization)securityData;
                string username = authorizationData.item1.Item;
                string password = authorizationData.item2.Item;
                SnmpAuth authenticationType = authorizationData.item3;
                v3Packet.authNoPriv(System.Text.Encoding.UTF8.GetBytes(username), System.Text.Encoding.UTF8.GetBytes(password), Api.mapAuthenticationType(authenticationType));
            }
            else if (securityData.IsPrivacy)
            {
                V3SecurityData.Privacy privacyData = (V3SecurityData.Privacy)securityData;
                string username = privacyData.item1.Item;
                string password = privacyData.item2.Item;
                SnmpAuth authenticationType = privacyData.item3;
                string encryptionKey = privacyData.item4.Item;
                SnmpEnc encryptionType = privacyData.item5;
                v3Packet.authPriv(System.Text.Encoding.UTF8.GetBytes(username), System.Text.Encoding.UTF8.GetBytes(password), Api.mapAuthenticationType(authenticationType), System.Text.Encoding.UTF8.GetBytes(encryptionKey), Api.mapEncyptionType(encryptionType));
            }
            return v3Packet;
        }

        /// <summary>
        /// Attempts to parse an SNMPv3 result into an SNMPv3 packet.
        /// </summary>
        /// <returns>Some packet from a request id and bytes, or None if the parsing fails.</returns>
        /// <param name="valid">List of valid requests containing valid snmpv3 requests.</param>
        /// <param name="i">The SNMPv3 response</param>
        /// <param name="unitVar">Used to curry and have a specific function signature.</param>
        internal static FSharpOption<Tuple<int, SnmpPacket>> MatchResponse(FSharpList<Request> valid, byte[] i, Unit unitVar)
        {
            SnmpV3Packet v3response = new SnmpV3Packet();
            // GetUSM reads only the message header into this scratch packet so the message id can
            // be found before the full decode, which needs the matching request's engine settings.
            UserSecurityModel usm = v3response.GetUSM(i, i.Length);
            int messageId = v3response.MessageId;
            FSharpOption<Request> matchingRequest = ListModule.TryFind<Request>(new MatchRequestIdPredicate(messageId), valid);
            if (matchingRequest == null)
            {
                return null;
            }
            else
            {
                Request request = matchingRequest.Value;
                if (request.IsV3Request)
                {
                    V3RequestData v3request = ((Request.V3Request)request).item;
                    SnmpV3Packet v3Packet = createV3Packet(v3request);
                    // AgentEngineValue.Value assumes discovery has already filled in the engine info for
                    // this request. If it is None, this throws outside the try block.
                    v3Packet.SetEngineTime(v3request.AgentEngineValue.Value.engineBootsValue, v3request.AgentEngineValue.Value.engineTimeValue);
                    v3Packet.MaxMessageSize = v3request.AgentEngineValue.Value.engineSizeValue;
                    v3Packet.USM.EngineId.Set(v3request.AgentEngineValue.Value.engineIdValue.ToArray());
                    // The context engine id is copied from the USM engine id that was just set, so
                    // these two assignments have to stay in this order.
                    v3Packet.ScopedPdu.ContextEngineId.Set(v3Packet.USM.EngineId.ToArray());
                    // A decode failure, such as a bad digest or bad decryption, becomes None
                    // rather than an exception, so one bad reply can't stop the others from being
                    // processed.
                    try
                    {
                        v3Packet.decode(i, i.Length);
                        return FSharpOption<Tuple<int, SnmpPacket>>.Some(new Tuple<int, SnmpPacket>(v3Packet.MessageId, v3Packet));
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
                else
                {
                    // Only v3 replies are decoded here; a matching v1 or v2 request gives None.
                    return null;
                }
            }
        }

        /// <summary>
        /// Sends a list of requests to their specified hosts in an anonymous object that contains the IP, PORT, and SNMP Packet in the fromEnd properity if it's set.
        /// </summary>
        /// <returns>Results of sent requests. Includes requests parsed from query result.</returns>
        /// <param name="validatedRequests">List of requests to process.</param>
        public static FSharpAsync<FSharpList<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>>>> NetworkResults(FSharpList<ValidatedRequest> validatedRequests)
        {
            // The returned list pairs each validated request with its reply packet, which is None
            // when no reply was matched.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>>>>(new NetworkResultsClosure(validatedRequests));
        }

        /// <summary>
        /// Sends a list of requests to their specified hosts in an anonymous object that contains the IP, PORT, and SNMP Packet in the fromEnd properity if it's set.
        /// </summary>
        /// <returns>Updates SNMPv3 requests with a list of requests with an updated value with discovered information.</returns>
        /// <param name="validatedRequests">List of requests to process.</param>
        public static FSharpAsync<FSharpList<ValidatedRequest>> DiscoverV3(FSharpList<ValidatedRequest> validatedRequests)
        {
            // Runs v3 discovery so that requests carry the engine info that MatchResponse later
            // reads through AgentEngineValue.Value.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<ValidatedRequest>>(new DiscoverV3Closure(validatedRequests));
        }

        /// <summary>
        /// safely convert the most type of a reference types to string.
        /// </summary>
        /// <returns>A the type of a reference type. "null" if the thing is null.</returns>
        /// <param name="o">Any object</param>
        public static string safeToType<a>(a o) where a : class
        {
            // A null input gives the literal text "null" instead of throwing.
            if (object.ReferenceEquals(o, null))
            {
                return "null";
            }
            else
            {
                return o.GetType().ToString();
            }
        }
    }
};
