/*
 * Wraps ReceiveOnce in a try-with, so one receive either posts its packet or, on an exception,
 * logs it through ReceiveErrorHandler and completes normally.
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
    internal class ReceiveOnceSafe : FSharpFunc<Unit,FSharpAsync<Unit>>
    {
      public IPEndPoint endpoint;
      public UdpClient udp;
      public FSharpMailboxProcessor<Api.CollectorMsg> collector;

      internal ReceiveOnceSafe(IPEndPoint endpoint, UdpClient udp, FSharpMailboxProcessor<Api.CollectorMsg> collector)
        : base()
      {
        this.endpoint = endpoint;
        this.udp = udp;
        this.collector = collector;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // Delay means the receive is not started until the computation runs, so exceptions raised
        // while starting it are caught too; each run builds a fresh ReceiveOnce from the captured
        // fields.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.TryWith<Unit>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new Api.ReceiveOnce(this.endpoint, this.udp, this.collector)), new Api.ReceiveErrorHandler());
      }
    }
  }
}
