/*
 * One turn of the collector loop as a delayed function: when invoked, it waits for the next inbox
 * message and hands it to MessageHandler together with the current pending packets.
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
    internal class CollectLoopClosure<TResult> : FSharpFunc<Unit,FSharpAsync<TResult>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpMailboxProcessor<Api.CollectorMsg> inbox;
      /// <summary>
      /// The packets collected so far, passed by value from turn to turn.
      /// </summary>
      public FSharpList<byte[]> Pending;

      internal CollectLoopClosure(FSharpMailboxProcessor<Api.CollectorMsg> inbox, FSharpList<byte[]> pending)
        : base()
      {
        this.inbox = inbox;
        this.Pending = pending;
      }

      public override FSharpAsync<TResult> Invoke(Unit unitVar)
      {
        // Passing null gives no explicit timeout, so the processor's default timeout applies to
        // the wait.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Api.CollectorMsg,TResult>(this.inbox.Receive(null), new Api.MessageHandler<TResult>(this.inbox, this.Pending));
      }
    }
  }
}
