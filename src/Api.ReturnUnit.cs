/*
 * Continuation that ignores its unit input and returns an async computation that completes at once
 * with unit; SendDatagram binds to it to end its send step.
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
    internal class ReturnUnit : FSharpFunc<Unit,FSharpAsync<Unit>>
    {
      internal ReturnUnit()
        : base()
      {
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Unit>(null);
      }
    }
  }
}
