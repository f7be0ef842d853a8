/*
 * Runs an endless receive loop on one UDP socket, handing each datagram to a collector mailbox.
 * The loop body is a delayed ReceiveOnceSafe, which wraps ReceiveOnce in an error handler, and
 * each of the three is built with the same endpoint, socket and collector.
 */
namespace Snmp
{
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
    internal class ReceiveLoop : FSharpFunc<Unit,FSharpAsync<Unit>>
    {
      public IPEndPoint endpoint;
      public UdpClient udp;
      public FSharpMailboxProcessor<Api.CollectorMsg> collector;

      internal ReceiveLoop(IPEndPoint endpoint, UdpClient udp, FSharpMailboxProcessor<Api.CollectorMsg> collector)
        : base()
      {
        this.endpoint = endpoint;
        this.udp = udp;
        this.collector = collector;
      }

      /// <summary>
      /// The returned async is cold, so no receive happens until a caller starts it.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // Repeats the guarded receive forever. Receives are strictly sequential: the next datagram
        // is read only after the previous one has been posted.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.While(new Api.AlwaysTrue(), ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new Api.ReceiveOnceSafe(this.endpoint, this.udp, this.collector)));
      }
    }
  }
}
