/*
 * Handles one collector message and returns the next turn of the loop. The pending-packet list is
 * carried forward as an immutable value, not kept in shared state.
 */
namespace Snmp
{
  using System.Runtime.CompilerServices;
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
    internal class MessageHandler<TResult> : FSharpFunc<Api.CollectorMsg,FSharpAsync<TResult>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpMailboxProcessor<Api.CollectorMsg> inbox;
      public FSharpList<byte[]> Pending;

      internal MessageHandler(FSharpMailboxProcessor<Api.CollectorMsg> inbox, FSharpList<byte[]> pending)
        : base()
      {
        this.inbox = inbox;
        this.Pending = pending;
      }

      public override FSharpAsync<TResult> Invoke(Api.CollectorMsg message)
      {
        // Get replies with the list unchanged and keeps collecting with that same list, so reading
        // does not clear the pending packets.
        if (message is Api.CollectorMsg.Get)
        {
          Api.CollectorMsg.Get get = (Api.CollectorMsg.Get) message;
          FSharpAsyncReplyChannel<FSharpList<byte[]>> replyChannel = get.item;
          // Reply is called before the loop continues, so the caller receives the list even though
          // this handler returns the next turn.
          replyChannel.Reply(this.Pending);
          return Api.CollectPacketsAsync<TResult>(this.inbox, this.Pending);
        }
        Api.CollectorMsg.Add add = (Api.CollectorMsg.Add) message;
        byte[] packet = add.item;
        // Add prepends, so the list holds the newest packet first: after adding packet a and then
        // packet b, a Get reply is [b; a].
        return Api.CollectPacketsAsync<TResult>(this.inbox, FSharpList<byte[]>.Cons(packet, this.Pending));
      }
    }
  }
}
