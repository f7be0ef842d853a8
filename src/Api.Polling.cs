/*
 * Sends a batch of SNMP GET requests over one UDP socket and gathers the decoded replies,
 * resending the unanswered ones in rounds until every request is answered or about five seconds
 * have passed. SendLoopClosure opens the socket, starts a collector mailbox and a receive loop,
 * and builds a map from request id to a send action. Each round runs through ListenLoopClosure,
 * SleepThenCollect, RequestCollect and CollectLoop. ListenLoopClosure sends every pending request,
 * the round waits 500 ms, asks the collector for the packets it holds, and then decodes them.
 * CollectLoop shrinks the pending map and either starts another round through Api.ListenAsync or
 * closes the socket, cancels the receive loop and returns the values. The other small classes are
 * the filters, selectors and encoders these steps apply to requests and replies.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Linq;
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Diagnostics;
using SnmpSharpNet;
namespace Snmp
{    
  public static partial class Api
  {
    internal partial class AsyncChain : FSharpFunc<FSharpAsync<Unit>, FSharpAsync<Unit>>
    {
      
      /// <summary>
      /// Serves as the loop body for RunAllClosure. It binds each step to CompletedUnit, so a step
      /// finishes before the For builder starts the next one.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(FSharpAsync<Unit> previous)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(previous, new Api.CompletedUnit());
    }

    }
    internal partial class RunAllClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      /// <summary>
      /// The step sequence is enumerated only when the async runs. An empty sequence finishes at
      /// once.
      /// </summary>
      public IEnumerable<FSharpAsync<Unit>> Steps;
      
      internal RunAllClosure(IEnumerable<FSharpAsync<Unit>> steps)
{
  this.Steps = steps;
}

      /// <summary>
      /// Runs the steps one after another, AsyncChain being the body of each.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // In a listen round the steps are the pending map's send actions. Every unanswered request
      // is therefore sent again each round, one at a time.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.For<FSharpAsync<Unit>>(Steps, new Api.AsyncChain());
    }

    }
    [Serializable]
    internal class SecondOfPair : FSharpFunc<Tuple<int, FSharpAsync<Unit>>, FSharpAsync<Unit>>
    {
      
      internal SecondOfPair()
{
}
      
      /// <summary>
      /// Drops the id from a pending map entry so that only the send action is run.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Tuple<int, FSharpAsync<Unit>> idAndSend)
    {
      return idAndSend.Item2;
    }

    }
    [Serializable]
    internal class CollectorGetFactory : FSharpFunc<FSharpAsyncReplyChannel<FSharpList<byte[]>>, CollectorMsg>
    {
      
      internal CollectorGetFactory()
      {
        
      }

      /// <summary>
      /// PostAndAsyncReply supplies the reply channel. The collector answers the Get with the
      /// packets it has received.
      /// </summary>
      public override Api.CollectorMsg Invoke(FSharpAsyncReplyChannel<FSharpList<byte[]>> replyChannel)
      {
      return Api.CollectorMsg.NewGet(replyChannel);
     }
    }
    [Serializable]
    internal class ResponseDecoder<T> : FSharpFunc<byte[], FSharpOption<Tuple<int, T>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<byte[], FSharpOption<Tuple<int, T>>> dec;
      
      internal ResponseDecoder(FSharpFunc<byte[], FSharpOption<Tuple<int, T>>> dec)
{
  this.dec = dec;
}

      /// <summary>
      /// Forwards the packet to the decoder. A None result means the packet was not taken as a
      /// reply.
      /// </summary>
      public override FSharpOption<Tuple<int, T>> Invoke(byte[] packet)
    {
      return dec.Invoke(packet);
    }

    }
    [Serializable]
    internal class MatchesKey<T> : FSharpFunc<Tuple<int, T>, bool>
    {
      public int Key;
      
      internal MatchesKey(int key)
{
  this.Key = key;
}
      
      /// <summary>
      /// True when the reply's id equals the captured request id.
      /// </summary>
      public override bool Invoke(Tuple<int, T> reply)
    {
      return Key == reply.Item1;
    }

    }
    [Serializable]
    internal class IdentityOption<T> : FSharpFunc<FSharpOption<Tuple<int, T>>, FSharpOption<Tuple<int, T>>>
    {
      
      internal IdentityOption()
{
}
      
      /// <summary>
      /// Returns its input unchanged, so ListModule.Choose keeps the Some replies and drops the
      /// None ones.
      /// </summary>
      public override FSharpOption<Tuple<int, T>> Invoke(FSharpOption<Tuple<int, T>> reply)
    {
      return reply;
    }

    }
    [Serializable]
    internal class NotAnsweredKeys<T> : OptimizedClosures.FSharpFunc<int, FSharpAsync<Unit>, bool>
    {
      public FSharpList<FSharpOption<Tuple<int, T>>> decoded;
      
      internal NotAnsweredKeys(FSharpList<FSharpOption<Tuple<int, T>>> decoded)
{
  this.decoded = decoded;
}
      
      /// <summary>
      /// Keeps a pending entry only if no Some reply in decoded carries its id. None entries are dropped
      /// before the search.
      /// </summary>
      public override bool Invoke(int id, FSharpAsync<Unit> send)
    {
      // The list of Some replies is rebuilt for each pending entry. The cost therefore grows with
      // pending count times batch size.
      return !ListModule.Exists<Tuple<int, T>>(new Api.MatchesKey<T>(id), ListModule.Choose<FSharpOption<Tuple<int, T>>, Tuple<int, T>>(new Api.IdentityOption<T>(), decoded));
    }

    }
    [Serializable]
    internal class ValueSelector<T> : FSharpFunc<Tuple<int, T>, T>
    {
      
      internal ValueSelector()
{
}
      
      public override T Invoke(Tuple<int, T> reply) {
      // Takes the decoded value from a reply and drops its id.
      return reply.Item2;
    }

    }
    /// <summary>
    /// Keeps a decoded reply only while its request is still pending, so a late or repeated reply to
    /// an answered request adds nothing.
    /// </summary>
    [Serializable]
    internal class StillPending<T> : FSharpFunc<Tuple<int, T>, bool>
    {
      public FSharpMap<int, FSharpAsync<Unit>> Pending;
      
      internal StillPending(FSharpMap<int, FSharpAsync<Unit>> pending)
{
  this.Pending = pending;
}
      
      public override bool Invoke(Tuple<int, T> reply) {
      return Pending.ContainsKey(reply.Item1);
    }

    }
    [Serializable]
    internal class KeySelector<T> : FSharpFunc<Tuple<int, T>, int>
    {
      
      internal KeySelector()
{
}
      
      public override int Invoke(Tuple<int, T> reply) {
      // Used by DistinctBy. When several replies share an id, only the first one in the batch is
      // kept.
      return reply.Item1;
    }

    }
    [Serializable]
    internal class OptionPassThrough<T> : FSharpFunc<FSharpOption<Tuple<int, T>>, FSharpOption<Tuple<int, T>>>
    {
      
      internal OptionPassThrough()
{
}
      
      public override FSharpOption<Tuple<int, T>> Invoke(FSharpOption<Tuple<int, T>> reply) {
      return reply;
    }

    }
    /// <summary>
    /// One step of a listen round. It receives the collector's packet batch, works out which
    /// requests are still unanswered, and chooses between another round and shutdown.
    /// </summary>
    internal class CollectLoop<T> : FSharpFunc<FSharpList<byte[]>, FSharpAsync<FSharpList<T>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<byte[], FSharpOption<Tuple<int, T>>> dec;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public UdpClient udp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpMailboxProcessor<Api.CollectorMsg> collector;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public CancellationTokenSource listenCancel;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Stopwatch timer;
      public FSharpMap<int, FSharpAsync<Unit>> Pending;
      public FSharpList<T> Received;
      
      internal CollectLoop(FSharpFunc<byte[], FSharpOption<Tuple<int, T>>> dec, UdpClient udp, FSharpMailboxProcessor<Api.CollectorMsg> collector, CancellationTokenSource listenCancel, Stopwatch timer, FSharpMap<int, FSharpAsync<Unit>> pending, FSharpList<T> received)
{
  this.dec = dec;
  this.udp = udp;
  this.collector = collector;
  this.listenCancel = listenCancel;
  this.timer = timer;
  this.Pending = pending;
  this.Received = received;
}
    
      /// <summary>
      /// Worked example: pending ids {1,2,3}, and the batch decodes to replies for ids 1 and 3 plus
      /// one undecodable packet. Then remaining is {2}, two values are added in front of Received,
      /// and the next round resends only request 2.
      /// </summary>
      public override FSharpAsync<FSharpList<T>> Invoke(FSharpList<byte[]> packets)
    {
      FSharpList<FSharpOption<Tuple<int, T>>> decoded = ListModule.Map<byte[], FSharpOption<Tuple<int, T>>>(new Api.ResponseDecoder<T>(dec), packets);
      // A pending entry is dropped once any decoded packet carries its id. This holds even for an
      // id whose reply appeared in an earlier batch, since the map already lacks that id.
      FSharpMap<int, FSharpAsync<Unit>> remaining = MapModule.Filter<int, FSharpAsync<Unit>>(new Api.NotAnsweredKeys<T>(decoded), Pending);
      // Only replies to still pending requests count, one per id, since each batch holds every
      // packet so far. New values go in front of the earlier ones, so the result is not in request order.
      FSharpList<T> received = Operators.op_Append<T>(ListModule.Map<Tuple<int, T>, T>(new Api.ValueSelector<T>(), ListModule.DistinctBy<Tuple<int, T>, int>(new Api.KeySelector<T>(), ListModule.Filter<Tuple<int, T>>(new Api.StillPending<T>(Pending), ListModule.Choose<FSharpOption<Tuple<int, T>>, Tuple<int, T>>(new Api.OptionPassThrough<T>(), decoded)))), Received);
      int remainingCount = remaining.Count;
      // When nothing is left unanswered the loop ends at once, without waiting out the five-second
      // limit.
      if (remainingCount > 0)
      {
        return Api.ListenAsync<T>(dec, udp, collector, listenCancel, timer, remaining, received);
      }
      else
      {
        // Shutdown: stop the timer, close the socket, then cancel the receive loop started in
        // SendLoopClosure. The collected list is returned afterwards.
        timer.Stop();
        udp.Close();
        listenCancel.Cancel();
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<FSharpList<T>>(received);
      }
    }

    }
    internal class RequestCollect<T> : FSharpFunc<Unit, FSharpAsync<FSharpList<T>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<byte[], FSharpOption<Tuple<int, T>>> dec;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public UdpClient udp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpMailboxProcessor<Api.CollectorMsg> collector;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public CancellationTokenSource listenCancel;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Stopwatch timer;
      public FSharpMap<int, FSharpAsync<Unit>> Pending;
      public FSharpList<T> Received;
      
      internal RequestCollect(FSharpFunc<byte[], FSharpOption<Tuple<int, T>>> dec, UdpClient udp, FSharpMailboxProcessor<Api.CollectorMsg> collector, CancellationTokenSource listenCancel, Stopwatch timer, FSharpMap<int, FSharpAsync<Unit>> pending, FSharpList<T> received)
{
  this.dec = dec;
  this.udp = udp;
  this.collector = collector;
  this.listenCancel = listenCancel;
  this.timer = timer;
  this.Pending = pending;
  this.Received = received;
}
    
      public override FSharpAsync<FSharpList<T>> Invoke(Unit unitVar)
    {
      // The null timeout means the wait for the collector's reply has no time limit. The round
      // cannot continue until the collector answers the Get.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<FSharpList<byte[]>, FSharpList<T>>(collector.PostAndAsyncReply<FSharpList<byte[]>>(new Api.CollectorGetFactory(), (FSharpOption<int>) null), new Api.CollectLoop<T>(dec, udp, collector, listenCancel, timer, Pending, Received));
    }

    }
    internal class SleepThenCollect<T> : FSharpFunc<Unit, FSharpAsync<FSharpList<T>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<byte[], FSharpOption<Tuple<int, T>>> dec;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public UdpClient udp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpMailboxProcessor<Api.CollectorMsg> collector;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public CancellationTokenSource listenCancel;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Stopwatch timer;
      public FSharpMap<int, FSharpAsync<Unit>> Pending;
      public FSharpList<T> Received;
      
      internal SleepThenCollect(FSharpFunc<byte[], FSharpOption<Tuple<int, T>>> dec, UdpClient udp, FSharpMailboxProcessor<Api.CollectorMsg> collector, CancellationTokenSource listenCancel, Stopwatch timer, FSharpMap<int, FSharpAsync<Unit>> pending, FSharpList<T> received)
{
  this.dec = dec;
  this.udp = udp;
  this.collector = collector;
  this.listenCancel = listenCancel;
  this.timer = timer;
  this.Pending = pending;
  this.Received = received;
}
    
      public override FSharpAsync<FSharpList<T>> Invoke(Unit unitVar)
    {
      // The 500 ms pause gives replies to the sends just made time to reach the receive loop and
      // collector before the batch is read.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, FSharpList<T>>(FSharpAsync.Sleep(500), new Api.RequestCollect<T>(dec, udp, collector, listenCancel, timer, Pending, Received));
    }

    }
    internal class ListenLoopClosure<T> : FSharpFunc<Unit, FSharpAsync<FSharpList<T>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<byte[], FSharpOption<Tuple<int, T>>> dec;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public UdpClient udp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpMailboxProcessor<Api.CollectorMsg> collector;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public CancellationTokenSource listenCancel;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Stopwatch timer;
      public FSharpMap<int, FSharpAsync<Unit>> Pending;
      public FSharpList<T> Received;
      
      internal ListenLoopClosure(FSharpFunc<byte[], FSharpOption<Tuple<int, T>>> dec, UdpClient udp, FSharpMailboxProcessor<Api.CollectorMsg> collector, CancellationTokenSource listenCancel, Stopwatch timer, FSharpMap<int, FSharpAsync<Unit>> pending, FSharpList<T> received)
{
  this.dec = dec;
  this.udp = udp;
  this.collector = collector;
  this.listenCancel = listenCancel;
  this.timer = timer;
  this.Pending = pending;
  this.Received = received;
}
    
      public override FSharpAsync<FSharpList<T>> Invoke(Unit unitVar)
    {
      // The deadline is checked only when a round starts. A round that has begun still runs its
      // sends, the pause and the collect, so the total time can exceed five seconds.
      if (timer.ElapsedMilliseconds < 5000L)
      {
        // Sends every still-pending request again, then continues the round after the pause.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, FSharpList<T>>(Api.RunAllAsync(SeqModule.Map<Tuple<int, FSharpAsync<Unit>>, FSharpAsync<Unit>>(new Api.SecondOfPair(), MapModule.ToSeq<int, FSharpAsync<Unit>>(Pending))), new Api.SleepThenCollect<T>(dec, udp, collector, listenCancel, timer, Pending, Received));
      }
      else
      {
        timer.Stop();
        udp.Close();
        listenCancel.Cancel();
        // On timeout only the values gathered so far are returned. Requests that got no answer
        // simply have no entry, and no error is raised.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<FSharpList<T>>(Received);
      }
    }

    }
    [Serializable]
    internal class SendLoopClosure<T> : FSharpFunc<Unit, FSharpAsync<FSharpList<T>>>
    {
      
      public FSharpList<Api.Request> requests;
      public FSharpFunc<Api.Request, byte[]> Encoder;
      public FSharpFunc<byte[], FSharpOption<Tuple<int, T>>> dec;
      
      internal SendLoopClosure(FSharpList<Api.Request> requests, FSharpFunc<Api.Request, byte[]> encoder, FSharpFunc<byte[], FSharpOption<Tuple<int, T>>> dec)
{
  this.requests = requests;
  this.Encoder = encoder;
  this.dec = dec;
}
      
      public override FSharpAsync<FSharpList<T>> Invoke(Unit unitVar)
    {
      // Port 0 lets the operating system pick a free local port. The same endpoint object is
      // handed to the receive loop.
      IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Any, 0);
      UdpClient udp = new UdpClient(localEndPoint);
      // The collector mailbox gathers what the receive loop hands it. Each listen round reads it
      // through a Get message.
      FSharpMailboxProcessor<Api.CollectorMsg> collector = FSharpMailboxProcessor<Api.CollectorMsg>.Start(new Api.AgentBody(), (FSharpOption<CancellationToken>) null);
      FSharpAsync<Unit> receiveLoop = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new Api.ReceiveLoop(localEndPoint, udp, collector));
      CancellationTokenSource listenCancel = new CancellationTokenSource();
      // The receive loop starts before any request is sent, and listenCancel's token stops it at
      // shutdown.
      FSharpAsync.Start(receiveLoop, FSharpOption<CancellationToken>.Some(listenCancel.Token));
      // RequestSender turns each request into an id and a send action, and nothing is sent yet.
      // Map.ofList keeps the last entry when ids repeat, so requests with a duplicate id are sent
      // only once.
      FSharpMap<int, FSharpAsync<Unit>> pending = MapModule.OfList<int, FSharpAsync<Unit>>(ListModule.Map<Api.Request, Tuple<int, FSharpAsync<Unit>>>(new Api.RequestSender(Encoder, udp), requests));
      Stopwatch timer = new Stopwatch();
      timer.Start();
      // The first round starts with an empty result list. With no requests, it sends nothing,
      // pauses, finds nothing pending and returns an empty list.
      return Api.ListenAsync<T>(dec, udp, collector, listenCancel, timer, pending, FSharpList<T>.Empty);
    }

    }
    [Serializable]
    internal class HasEngineFilter : FSharpFunc<Api.Request, bool>
    {
      
      internal HasEngineFilter()
      {
        
      }

      /// <summary>
      /// Passes every non-V3 request. A V3 request passes only when it carries agent engine data,
      /// which EncodeRequest reads through AgentEngineValue.Value.
      /// </summary>
      public override bool Invoke(Api.Request request)
      {
      if (request is Api.Request.V3Request)
      {
        Api.Request.V3Request v3Request = (Api.Request.V3Request)request;
        Api.V3RequestData data = v3Request.item;
        return data.AgentEngineValue != null;
      }
      else
      {
       return true;
      }
    }
  }
    [Serializable]
    internal class UnwrapValidated : FSharpFunc<Api.ValidatedRequest, Api.Request>
    {
      
      internal UnwrapValidated()
      {
        
      }

      public override Api.Request Invoke(Api.ValidatedRequest validatedRequest)
      {
      return Api.UnwrapRequest(validatedRequest);
    }

    }
    [Serializable]
    internal class IsNotBad : FSharpFunc<Api.ValidatedRequest, bool>
    {
      
      internal IsNotBad()
      {
        
      }

      public override bool Invoke(Api.ValidatedRequest validatedRequest)
      {
      // Rejects only the Bad case, so every other validated request passes to UnwrapValidated.
      return !(validatedRequest is Api.ValidatedRequest.Bad);
    }

    }
    [Serializable]
    internal class EncodeRequest : FSharpFunc<Api.Request, byte[]>
    {
      
      internal EncodeRequest()
      {
        
      }

      /// <summary>
      /// Builds a GET packet holding one OID for a request and returns its encoded bytes. The
      /// request id is written into the PDU so that a reply can be matched back to it.
      /// </summary>
      public override byte[] Invoke(Api.Request request)
      {
      Api.Request.V1Request v1Request;
      Api.V1RequestData v1Data;
      SnmpV1Packet v1Packet;
      Api.Request.V2Request v2Request;
      Api.V2RequestData v2Data;
      SnmpV2Packet v2Packet;
      Api.Request.V3Request v3Request;
      Api.V3RequestData v3Data;
      SnmpV3Packet v3Packet;
      if (request is Api.Request.V2Request)
      {
        v2Request = (Api.Request.V2Request)request;
        v2Data = v2Request.item;
        v2Packet = Api.createV2Packet(v2Data);
        v2Packet.Pdu.Type = PduType.Get;
        v2Packet.Pdu.VbList.Add(Api.GetGoodRequestData(request).oidValue);
        v2Packet.Pdu.RequestId = Api.GetRequestIdentity(request).idValue;
        return v2Packet.encode();
      }
      else if (!(request is Api.Request.V3Request))
      {
        v1Request = (Api.Request.V1Request)request;
        v1Data = v1Request.item;
        v1Packet = Api.createV1Packet(v1Data);
        v1Packet.Pdu.Type = PduType.Get;
        v1Packet.Pdu.VbList.Add(Api.GetGoodRequestData(request).oidValue);
        v1Packet.Pdu.RequestId = Api.GetRequestIdentity(request).idValue;
        return v1Packet.encode();
      }
      v3Request = (Api.Request.V3Request)request;
      v3Data = v3Request.item;
      v3Packet = Api.createV3Packet(v3Data);
      // Boot count, engine time and maximum message size come from the request's agent engine
      // data. That data must be present for the V3 branch.
      v3Packet.SetEngineTime(v3Data.AgentEngineValue.Value.engineBootsValue, v3Data.AgentEngineValue.Value.engineTimeValue);
      v3Packet.MaxMessageSize = v3Data.AgentEngineValue.Value.engineSizeValue;
      v3Packet.ScopedPdu.Type = PduType.Get;
      v3Packet.ScopedPdu.VbList.Add(Api.GetGoodRequestData(request).oidValue);
      // The message id and the PDU request id both take the request id.
      v3Packet.MessageId = Api.GetRequestIdentity(request).idValue;
      v3Packet.Pdu.RequestId = Api.GetRequestIdentity(request).idValue;
      v3Packet.USM.EngineId.Set(v3Data.AgentEngineValue.Value.engineIdValue.ToArray());
      // The context engine id copies the engine id just set on the USM header.
      v3Packet.ScopedPdu.ContextEngineId.Set(v3Packet.USM.EngineId.ToArray());
      // The context name is set only when the request supplies one, otherwise the packet keeps its
      // default.
      if (v3Data.ContextValue != null)
      {
        v3Packet.ScopedPdu.ContextName.Set(v3Data.ContextValue.Value);
      }
      return v3Packet.encode();
    }

    }
    [Serializable]
    internal class MatchRequestIdPredicate : FSharpFunc<Api.Request, bool>
    {
      public int id;
      
      internal MatchRequestIdPredicate(int id)
{
  this.id = id;
}

      /// <summary>
      /// True for the request whose id equals the captured id.
      /// </summary>
      public override bool Invoke(Api.Request request) {
      return Api.GetRequestIdentity(request).idValue == id;
    }

    }

    
  }
}
