/*
 * Captures a UDP client, an encoded payload and a destination endpoint, and on invocation wraps
 * them in a deferred async send whose errors go to a handler instead of the caller. Invoking the
 * closure only builds the async; nothing is sent until that async runs.
 */
namespace Snmp
{
  using System.Runtime.CompilerServices;
  using System.Net;
  using System.Net.Sockets;
  using System.Numerics;
  using System.Diagnostics;
  using Newtonsoft.Json;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Text;
  using Snmp;

  public static partial class Api
  {
    internal class SendDatagramClosure : FSharpFunc<Unit,FSharpAsync<Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public UdpClient udp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public byte[] Payload;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IPEndPoint Endpoint;

      internal SendDatagramClosure(UdpClient udp, byte[] payload, IPEndPoint endpoint)
        : base()
      {
        // The fields are read when Invoke is called, so reassigning them afterwards does not
        // change an async already built.
        this.udp = udp;
        this.Payload = payload;
        this.Endpoint = endpoint;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // Delay defers building the send until the async runs. TryWith makes sure a send error is
        // printed rather than thrown to whoever runs the async.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.TryWith<Unit>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new Api.SendDatagram(this.udp, this.Payload, this.Endpoint)), new Api.SendErrorHandler());
      }
    }
  }
}
