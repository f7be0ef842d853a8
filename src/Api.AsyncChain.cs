/*
 * Declares a stateless function type from an async unit computation to another async unit
 * computation, built with a parameterless constructor.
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
    internal partial class AsyncChain : FSharpFunc<FSharpAsync<Unit>,FSharpAsync<Unit>>
    {
      internal AsyncChain()
        : base()
      {
      }
    }
  }
}
