/*
 * Performs a single receive: it awaits one datagram from the UDP client through ReceiveAsync with
 * the captured endpoint, then passes the result to PacketReceived, which posts non-empty packets
 * to the collector.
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
    internal class ReceiveOnce : FSharpFunc<Unit,FSharpAsync<Unit>>
    {
      public IPEndPoint endpoint;
      public UdpClient udp;
      public FSharpMailboxProcessor<Api.CollectorMsg> collector;

      internal ReceiveOnce(IPEndPoint endpoint, UdpClient udp, FSharpMailboxProcessor<Api.CollectorMsg> collector)
        : base()
      {
        this.endpoint = endpoint;
        this.udp = udp;
        this.collector = collector;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // Exceptions from the receive propagate out of this computation; ReceiveOnceSafe is the
        // wrapper that catches them.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Tuple<byte[], IPEndPoint>, Unit>(Api.ReceiveAsync(this.udp, this.endpoint), new Api.PacketReceived(this.collector));
      }
    }
  }
}
