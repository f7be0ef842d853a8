/*
 * Supplies the body a mailbox processor runs: given its inbox, it starts the packet-collecting
 * loop with an empty pending list.
 */
namespace Snmp
{
  using System;
  using System.Runtime.CompilerServices;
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
    [Serializable]
    internal class AgentBody : FSharpFunc<FSharpMailboxProcessor<Api.CollectorMsg>,FSharpAsync<Unit>>
    {
      internal AgentBody()
        : base()
      {
      }

      public override FSharpAsync<Unit> Invoke(FSharpMailboxProcessor<Api.CollectorMsg> inbox)
      {
        // The empty list is the starting state; every later state is passed along by
        // MessageHandler on each message.
        return Api.CollectPacketsAsync<Unit>(inbox, FSharpList<byte[]>.Empty);
      }
    }
  }
}
