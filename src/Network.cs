/*
 * Carries out the two network passes of a poll. The discovery pass sends an engine id discovery
 * message for each Good v3 request, reads each agent's engine data from its reply and writes it
 * into the matching request. The results pass sends only the Good requests that HasEngineFilter
 * accepts, turns each reply into a request id and packet, and pairs the whole validated list, Bad
 * requests included, with the replies. Both passes give Send an encoder and a decoder that yields
 * an id, pair items with marryUp keyed by the request's idValue, and reverse its output; Program
 * runs discovery first.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using SnmpSharpNet;

namespace Snmp
{
    public static partial class Api
    {
        /// <summary>
        /// The Good requests, unwrapped, that the network closures send.
        /// </summary>
        internal static FSharpList<Request> GoodRequests(FSharpList<ValidatedRequest> validatedRequests)
        {
            // Filter runs before Map, so UnwrapValidated only sees requests that IsNotBad
            // accepted; both steps keep list order.
            return ListModule.Map<ValidatedRequest, Request>(new UnwrapValidated(), ListModule.Filter<ValidatedRequest>(new IsNotBad(), validatedRequests));
        }

        /// <summary>
        /// Gives marryUp the key of a validated request: the idValue of its request's identity.
        /// </summary>
        [Serializable]
        internal class ValidatedRequestId : FSharpFunc<ValidatedRequest, int>
        {
            public override int Invoke(ValidatedRequest validatedRequest)
            {
                return GetRequestIdentity(GetRequest(validatedRequest)).idValue;
            }
        }

        /// <summary>
        /// Gives marryUp the key of a reply packet, which is compared with ValidatedRequestId.
        /// </summary>
        [Serializable]
        internal class PacketRequestId : FSharpFunc<SnmpPacket, int>
        {
            public override int Invoke(SnmpPacket packet)
            {
                return packet.Pdu.RequestId;
            }
        }

        /// <summary>
        /// Turns the bytes of a reply into its request id and packet: v2c and v1 replies by decoding
        /// them, v3 replies through MatchResponse with the settings of the matching request.
        /// </summary>
        internal class ResponseMatcher : FSharpFunc<byte[], FSharpOption<Tuple<int, SnmpPacket>>>
        {
            public FSharpList<Request> valid;
            internal ResponseMatcher(FSharpList<Request> valid)
            {
                this.valid = valid;
            }
            public override FSharpOption<Tuple<int, SnmpPacket>> Invoke(byte[] bytes)
            {
                SnmpPacket packet;
                // The v2c decoder is tried first, and the v1 decoder only when that one throws.
                // Bytes that neither decoder accepts go to MatchResponse.
                if (TryDecode(new SnmpV2Packet(null), bytes, out packet) || TryDecode(new SnmpV1Packet(null), bytes, out packet))
                {
                    return FSharpOption<Tuple<int, SnmpPacket>>.Some(new Tuple<int, SnmpPacket>(packet.Pdu.RequestId, packet));
                }
                return MatchResponse(valid, bytes, null);
            }
            // A packet of another version fails to decode.
            static bool TryDecode(SnmpPacket p, byte[] bytes, out SnmpPacket packet)
            {
                // An out parameter must be set on every path, so packet is set before decoding.
                // When decoding fails it holds a partly filled object, but false is returned and
                // that object is then overwritten or left unused.
                packet = p;
                try
                {
                    p.decode(bytes, bytes.Length);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Pairs every validated request, Bad ones too, with its reply or None, in request order.
        /// </summary>
        internal class MarryResults : FSharpFunc<FSharpList<SnmpPacket>, FSharpAsync<FSharpList<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>>>>>
        {
            public FSharpList<ValidatedRequest> validatedRequests;
            internal MarryResults(FSharpList<ValidatedRequest> validatedRequests)
            {
                this.validatedRequests = validatedRequests;
            }
            public override FSharpAsync<FSharpList<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>>>> Invoke(FSharpList<SnmpPacket> packets)
            {
                // marryUp gives the pairs in reverse order.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ListModule.Reverse(marryUp<ValidatedRequest, int, SnmpPacket>(validatedRequests, new ValidatedRequestId(), packets, new PacketRequestId(), FSharpList<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>>>.Empty)));
            }
        }

        internal class NetworkResultsClosure : FSharpFunc<Unit, FSharpAsync<FSharpList<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>>>>>
        {
            public FSharpList<ValidatedRequest> validatedRequests;
            internal NetworkResultsClosure(FSharpList<ValidatedRequest> validatedRequests)
            {
                this.validatedRequests = validatedRequests;
            }
            public override FSharpAsync<FSharpList<Tuple<ValidatedRequest, FSharpOption<SnmpPacket>>>> Invoke(Unit unitVar)
            {
                // Only the requests that can be encoded are sent: a v3 request needs its engine data.
                FSharpList<Request> valid = ListModule.Filter<Request>(new HasEngineFilter(), GoodRequests(validatedRequests));
                // ResponseMatcher gets the same filtered list, so MatchResponse looks only among
                // the requests that were sent. MarryResults gets the full validated list, so the
                // pairing covers unsent requests too.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Send<SnmpPacket>(valid, new EncodeRequest(), new ResponseMatcher(valid)), new MarryResults(validatedRequests));
            }
        }

        [Serializable]
        internal class IsV3RequestFilter : FSharpFunc<Request, bool>
        {
            public override bool Invoke(Request r)
            {
                return r.IsV3Request;
            }
        }

        /// <summary>
        /// An engine id discovery message: no user, no engine id, the request id as message id.
        /// </summary>
        [Serializable]
        internal class EncodeDiscovery : FSharpFunc<Request, byte[]>
        {
            public override byte[] Invoke(Request r)
            {
                SnmpV3Packet v3Packet = new SnmpV3Packet();
                // DecodeDiscovery keys the reply by its MessageId, so the idValue set here is what
                // links the reply back to its request.
                v3Packet.MessageId = GetRequestIdentity(r).idValue;
                v3Packet.Pdu.RequestId = GetRequestIdentity(r).idValue;
                return v3Packet.encode();
            }
        }

        /// <summary>
        /// Reads the agent's engine id, boots, time and maximum message size from its Report.
        /// </summary>
        [Serializable]
        internal class DecodeDiscovery : FSharpFunc<byte[], FSharpOption<Tuple<int, Tuple<int, V3AgentEngineData>>>>
        {
            public override FSharpOption<Tuple<int, Tuple<int, V3AgentEngineData>>> Invoke(byte[] bytes)
            {
                SnmpV3Packet v3Packet = new SnmpV3Packet();
                try
                {
                    v3Packet.decode(bytes, bytes.Length);
                }
                catch (Exception)
                {
                    // Bytes that fail to decode give null, which is F#'s None for an option,
                    // instead of throwing.
                    return null;
                }
                V3AgentEngineData engine = new V3AgentEngineData(v3Packet.USM.EngineId, v3Packet.USM.EngineBoots, v3Packet.USM.EngineTime, v3Packet.MaxMessageSize);
                Tuple<int, V3AgentEngineData> found = new Tuple<int, V3AgentEngineData>(v3Packet.MessageId, engine);
                // The message id appears twice. The outer one is the id the decoder reports to
                // Send; the inner pair is the item that ApplyEngines receives and EngineRequestId
                // reads.
                return FSharpOption<Tuple<int, Tuple<int, V3AgentEngineData>>>.Some(new Tuple<int, Tuple<int, V3AgentEngineData>>(v3Packet.MessageId, found));
            }
        }

        [Serializable]
        internal class EngineRequestId : FSharpFunc<Tuple<int, V3AgentEngineData>, int>
        {
            public override int Invoke(Tuple<int, V3AgentEngineData> engine)
            {
                return engine.Item1;
            }
        }

        /// <summary>
        /// Gives a Good v3 request whose agent answered the engine data of that agent; every other
        /// request is left as it was.
        /// </summary>
        [Serializable]
        internal class ApplyEngine : FSharpFunc<Tuple<ValidatedRequest, FSharpOption<Tuple<int, V3AgentEngineData>>>, ValidatedRequest>
        {
            public override ValidatedRequest Invoke(Tuple<ValidatedRequest, FSharpOption<Tuple<int, V3AgentEngineData>>> requestAndEngine)
            {
                // Only Good v3 requests were sent, so only they can have found an engine.
                if (requestAndEngine.Item2 != null)
                {
                    // The request is rebuilt with every field kept except the engine, which
                    // becomes Some of the found data; the result is wrapped as Good again.
                    V3RequestData v3RequestData = ((Request.V3Request)GetRequest(requestAndEngine.Item1)).item;
                    return ValidatedRequest.NewGood(Request.NewV3Request(new V3RequestData(v3RequestData.IdInfoValue, v3RequestData.MonitorDataValue, v3RequestData.ContextValue, v3RequestData.SecurityValue, FSharpOption<V3AgentEngineData>.Some(requestAndEngine.Item2.Value.Item2))));
                }
                // A request with no engine found, including one that was never sent, comes back as
                // the same object.
                return requestAndEngine.Item1;
            }
        }

        internal class ApplyEngines : FSharpFunc<FSharpList<Tuple<int, V3AgentEngineData>>, FSharpAsync<FSharpList<ValidatedRequest>>>
        {
            public FSharpList<ValidatedRequest> validatedRequests;
            internal ApplyEngines(FSharpList<ValidatedRequest> validatedRequests)
            {
                this.validatedRequests = validatedRequests;
            }
            public override FSharpAsync<FSharpList<ValidatedRequest>> Invoke(FSharpList<Tuple<int, V3AgentEngineData>> engines)
            {
                // Starts marryUp from an empty accumulator over the full validated list. Reversing
                // its output and mapping ApplyEngine gives the requests back in their input order,
                // with engines filled in where one was found.
                FSharpList<Tuple<ValidatedRequest, FSharpOption<Tuple<int, V3AgentEngineData>>>> married = marryUp<ValidatedRequest, int, Tuple<int, V3AgentEngineData>>(validatedRequests, new ValidatedRequestId(), engines, new EngineRequestId(), FSharpList<Tuple<ValidatedRequest, FSharpOption<Tuple<int, V3AgentEngineData>>>>.Empty);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ListModule.Map<Tuple<ValidatedRequest, FSharpOption<Tuple<int, V3AgentEngineData>>>, ValidatedRequest>(new ApplyEngine(), ListModule.Reverse(married)));
            }
        }

        internal class DiscoverV3Closure : FSharpFunc<Unit, FSharpAsync<FSharpList<ValidatedRequest>>>
        {
            public FSharpList<ValidatedRequest> validatedRequests;
            internal DiscoverV3Closure(FSharpList<ValidatedRequest> validatedRequests)
            {
                this.validatedRequests = validatedRequests;
            }
            public override FSharpAsync<FSharpList<ValidatedRequest>> Invoke(Unit unitVar)
            {
                // Only Good v3 requests get a discovery message; Bad, v1 and v2c requests reach
                // ApplyEngines without an engine and pass through unchanged.
                FSharpList<Request> v3Requests = ListModule.Filter<Request>(new IsV3RequestFilter(), GoodRequests(validatedRequests));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Send<Tuple<int, V3AgentEngineData>>(v3Requests, new EncodeDiscovery(), new DecodeDiscovery()), new ApplyEngines(validatedRequests));
            }
        }
    }
}
