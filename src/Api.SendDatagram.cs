/*
 * Sends one datagram as a delayed async step: it calls SendAsync with the captured client, payload
 * and endpoint, discards the byte count it returns, and ends with unit through ReturnUnit.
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
    internal class SendDatagram : FSharpFunc<Unit,FSharpAsync<Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public UdpClient udp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public byte[] Payload;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IPEndPoint Endpoint;

      internal SendDatagram(UdpClient udp, byte[] payload, IPEndPoint endpoint)
        : base()
      {
        this.udp = udp;
        this.Payload = payload;
        this.Endpoint = endpoint;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // Ignore drops the int result of SendAsync, so the computation reports only that it
        // finished or that it threw an exception.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(FSharpAsync.Ignore<int>(Api.SendAsync(this.udp, this.Payload, this.Endpoint)), new Api.ReturnUnit());
      }
    }
  }
}
