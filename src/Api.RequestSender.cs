/*
 * Turns a request into a pair of its id and an async send. The request is encoded with the
 * supplied encoder and sent as one UDP datagram to its IP address on port 161, the standard SNMP
 * agent port.
 */
namespace Snmp
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Net;
  using System.Net.Sockets;
  using System.Text;
  using System.Numerics;
  using Newtonsoft.Json;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Text;
  using Snmp;

  public static partial class Api
  {
    internal class RequestSender : FSharpFunc<Api.Request,Tuple<int, FSharpAsync<Unit>>>
    {
      public FSharpFunc<Api.Request,byte[]> Encoder;
      public UdpClient udp;

      internal RequestSender(FSharpFunc<Api.Request,byte[]> encoder, UdpClient udp)
        : base()
      {
        this.Encoder = encoder;
        this.udp = udp;
      }

      public override Tuple<int, FSharpAsync<Unit>> Invoke(Api.Request request)
      {
        // Encoding and address parsing happen now, when Invoke runs, but the datagram goes out
        // only when the returned computation is started.
        int requestId = Api.GetRequestIdentity(request).idValue;
        UdpClient client = this.udp;
        byte[] payload = this.Encoder.Invoke(request);
        string address = Api.GetRequestIdentity(request).ipValue;
        // IPAddress.Parse throws here, not in the async step, for an address that is not a valid
        // IP literal.
        return new Tuple<int, FSharpAsync<Unit>>(requestId, FSharpAsync.Ignore<Unit>(Api.SendDatagramAsync(client, payload, new IPEndPoint(IPAddress.Parse(address), 161))));
      }
    }
  }
}
