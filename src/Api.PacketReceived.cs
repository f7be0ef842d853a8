/*
 * Continuation for one UDP receive. Given the datagram bytes and the sender endpoint, it posts any
 * non-empty payload to the collector mailbox and then finishes; the sender endpoint is not used.
 */
namespace Snmp
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Net;
  using System.Net.Sockets;
  using System.Numerics;
  using Newtonsoft.Json;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Text;
  using Snmp;

  public static partial class Api
  {
    internal class PacketReceived : FSharpFunc<Tuple<byte[],IPEndPoint>,FSharpAsync<Unit>>
    {
      public FSharpMailboxProcessor<Api.CollectorMsg> collector;

      internal PacketReceived(FSharpMailboxProcessor<Api.CollectorMsg> collector)
        : base()
      {
        this.collector = collector;
      }

      public override FSharpAsync<Unit> Invoke(Tuple<byte[],IPEndPoint> received)
      {
        // Zero-length datagrams are dropped, so the collector never stores an empty packet; Post
        // queues the message without waiting for the collector to handle it.
        if (received.Item1.Length > 0)
        {
          collector.Post(Api.CollectorMsg.NewAdd(received.Item1));
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
      }
    }
  }
}
