/*
 * Handler for a failed receive: it writes one line, "Error receiving" followed by the exception
 * message, to standard output and returns a completed computation.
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
    internal class ReceiveErrorHandler : FSharpFunc<Exception,FSharpAsync<Unit>>
    {
      internal ReceiveErrorHandler()
        : base()
      {
      }

      public override FSharpAsync<Unit> Invoke(Exception error)
      {
        PrintfFormat<FSharpFunc<string,Unit>,TextWriter,Unit,Unit,string> fmt = new PrintfFormat<FSharpFunc<string,Unit>,TextWriter,Unit,Unit,string>("Error receiving %s");
        PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<string,Unit>>(Console.Out, fmt).Invoke(error.Message);
        // Returning Zero instead of rethrowing lets the enclosing workflow continue after the
        // error as if the receive had finished.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
  }
}
