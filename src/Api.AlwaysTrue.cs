/*
 * A function from unit to bool that ignores its argument and returns true on every call, so one
 * instance serves for any number of calls.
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
    internal class AlwaysTrue : FSharpFunc<Unit,bool>
    {
      internal AlwaysTrue()
        : base()
      {
      }

      public override bool Invoke(Unit unitVar)
      {
        return true;
      }
    }
  }
}
