/*
 * Handler for a failed send: it writes "Error sending" and the exception message as one line to
 * standard output. It then returns a completed computation, so the workflow carries on instead of
 * failing.
 */
namespace Snmp
{
  using System;
  using System.IO;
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
    internal class SendErrorHandler : FSharpFunc<Exception,FSharpAsync<Unit>>
    {
      internal SendErrorHandler()
        : base()
      {
      }

      public override FSharpAsync<Unit> Invoke(Exception error)
      {
        PrintfFormat<FSharpFunc<string,Unit>,TextWriter,Unit,Unit,string> fmt = new PrintfFormat<FSharpFunc<string,Unit>,TextWriter,Unit,Unit,string>("Error sending %s");
        PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<string,Unit>>(Console.Out, fmt).Invoke(error.Message);
        // Only the message is printed, not the exception type or its stack trace.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
  }
}
