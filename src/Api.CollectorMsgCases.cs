/*
 * Defines the two messages a packet collector accepts: Add carries one received packet, and Get
 * carries a reply channel through which the collector returns its pending packets. Both cases
 * derive from the abstract message type. Tag and the equality members tell the cases apart by
 * testing for Get, while hashing tests for Add. Equality and hashing also compare the carried
 * field with F# structural comparison. The overloads that take a comparer serve structural
 * collections, and the plain overloads fall back to F# generic equality.
 */
namespace Snmp
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Net.Sockets;
  using System.Numerics;
  using System.Collections;
  using System.Collections.Generic;
  using System.Diagnostics;
  using Newtonsoft.Json;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Text;
  using Snmp;

  public static partial class Api
  {
    public abstract partial class CollectorMsg : IEquatable<CollectorMsg>, IStructuralEquatable
    {
      /// <summary>
      /// Case 0, one packet as received; the constructor stores the array reference itself, so
      /// later writes to that array by the sender show through Item.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [Serializable]
      [CompilerGenerated]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(AddDebugView))]
      public class Add : Api.CollectorMsg
      {
        /// <summary>
        /// Read directly by the debug view, by hashing and equality, and by MessageHandler when it
        /// takes the packet out.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly byte[] item;

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public byte[] Item
        {
          [DebuggerNonUserCode] get
          {
            return this.item;
          }
        }

        [DebuggerNonUserCode]
        internal Add(byte[] item)
          : base()
        {
          this.item = item;
        }
      }

      /// <summary>
      /// Case 1, a request for the pending list; MessageHandler answers it by replying once on the
      /// carried channel.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [Serializable]
      [CompilerGenerated]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(GetDebugView))]
      public class Get : Api.CollectorMsg
      {
        /// <summary>
        /// Read directly by MessageHandler to send the reply, and by equality and hashing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpAsyncReplyChannel<FSharpList<byte[]>> item;

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public FSharpAsyncReplyChannel<FSharpList<byte[]>> Item
        {
          [DebuggerNonUserCode] get
          {
            return this.item;
          }
        }

        [DebuggerNonUserCode]
        internal Get(FSharpAsyncReplyChannel<FSharpList<byte[]>> item)
          : base()
        {
          this.item = item;
        }
      }

      /// <summary>
      /// Debugger proxy for Add that exposes only Item, because the backing field is hidden from
      /// the debugger.
      /// </summary>
      [SpecialName]
      internal class AddDebugView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Api.CollectorMsg.Add _obj;

        [DebuggerNonUserCode]
        public AddDebugView(Api.CollectorMsg.Add obj)
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public byte[] Item
        {
          [DebuggerNonUserCode] get
          {
            return this._obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger proxy for Get that exposes the reply channel as Item, since the field itself is
      /// hidden.
      /// </summary>
      [SpecialName]
      internal class GetDebugView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Api.CollectorMsg.Get _obj;

        [DebuggerNonUserCode]
        public GetDebugView(Api.CollectorMsg.Get obj)
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public FSharpAsyncReplyChannel<FSharpList<byte[]>> Item
        {
          [DebuggerNonUserCode] get
          {
            return this._obj.item;
          }
        }
      }

      /// <summary>
      /// A type test rather than a tag comparison; for the two cases it agrees with Tag being 0.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsAdd
      {
        [DebuggerNonUserCode] get
        {
          return this is Api.CollectorMsg.Add;
        }
      }

      /// <summary>
      /// 0 for Add and 1 for Get, matching the case numbers in the CompilationMapping attributes;
      /// any value that is not Get reports 0.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag
      {
        [DebuggerNonUserCode] get
        {
          int tag;
          if (this is Api.CollectorMsg.Get)
          {
            tag = 1;
          }
          else
          {
            tag = 0;
          }
          return tag;
        }
      }

      /// <summary>
      /// Called by the DebuggerDisplay attribute to show the message as a string in the debugger.
      /// </summary>
      [DebuggerNonUserCode]
      [SpecialName]
      internal object __DebugDisplay()
      {
        // Uses F# structured %A formatting, so the case name and its field are printed.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Api.CollectorMsg,string>>(new PrintfFormat<FSharpFunc<Api.CollectorMsg,string>,Unit,string,string>("%+0.8A")).Invoke(this);
      }

      /// <summary>
      /// Hashes the carried field with the supplied comparer and mixes in the case tag, so Add and
      /// Get values with colliding field hashes still differ.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          int hash;

          // The seed is the case tag, mixed with the field hash. For Add, hash is 0, so both shifts
          // give 0 and the result is the packet hash plus -1640531527. For Get, hash is 1, so
          // (1<<6)+(1>>2) is 64 and the result is the channel hash plus 64 plus -1640531527. The
          // sum wraps on overflow because the arithmetic is unchecked.
          if (this is Api.CollectorMsg.Add)
          {
            Api.CollectorMsg.Add add = (Api.CollectorMsg.Add) this;
            hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<byte[]>(comp, add.item) + ((hash << 6) + (hash >> 2)));
          }
          else
          {
            Api.CollectorMsg.Get get = (Api.CollectorMsg.Get) this;
            hash = 1;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Control.FSharpAsyncReplyChannel<FSharpList<byte[]>>>(comp, get.item) + ((hash << 6) + (hash >> 2)));
          }
          return hash;
        }
        else
        {
          return 0;
        }
      }

      /// <summary>
      /// Uses the default F# generic equality comparer, the same one F# structural hashing uses.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Comparer-based equality: false when obj is not a CollectorMsg or the cases differ;
      /// otherwise the carried fields are compared with comp.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          Api.CollectorMsg other = obj as Api.CollectorMsg;
          if (other != null)
          {
            int thisTag;
            if (this is Api.CollectorMsg.Get)
            {
              thisTag = 1;
            }
            else
            {
              thisTag = 0;
            }
            int otherTag;
            if (other is Api.CollectorMsg.Get)
            {
              otherTag = 1;
            }
            else
            {
              otherTag = 0;
            }
            // Differing tags return false before any cast, so the casts below succeed for Add and
            // Get.
            if (thisTag == otherTag)
            {
              if (this is Api.CollectorMsg.Add)
              {
                Api.CollectorMsg.Add add1 = (Api.CollectorMsg.Add) this;
                Api.CollectorMsg.Add add2 = (Api.CollectorMsg.Add) other;
                // F# generic equality compares arrays by length and elements, so two Add messages
                // holding separate arrays of the same bytes are equal.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<byte[]>(comp, add1.item, add2.item);
              }
              else
              {
                Api.CollectorMsg.Get get1 = (Api.CollectorMsg.Get) this;
                Api.CollectorMsg.Get get2 = (Api.CollectorMsg.Get) other;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpAsyncReplyChannel<FSharpList<byte[]>>>(comp, get1.item, get2.item);
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          // A null receiver equals only a null argument.
          return obj == null;
        }
      }

      /// <summary>
      /// Same tag and field checks as the comparer overload, but fields use ER equality, the
      /// semantics of the F# = operator; for byte arrays this is still an element-by-element
      /// comparison.
      /// </summary>
      public bool Equals(Api.CollectorMsg obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            int thisTag;
            if (this is Api.CollectorMsg.Get)
            {
              thisTag = 1;
            }
            else
            {
              thisTag = 0;
            }
            int otherTag;
            if (obj is Api.CollectorMsg.Get)
            {
              otherTag = 1;
            }
            else
            {
              otherTag = 0;
            }
            if (thisTag == otherTag)
            {
              if (this is Api.CollectorMsg.Add)
              {
                Api.CollectorMsg.Add add1 = (Api.CollectorMsg.Add) this;
                Api.CollectorMsg.Add add2 = (Api.CollectorMsg.Add) obj;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<byte[]>(add1.item, add2.item);
              }
              else
              {
                Api.CollectorMsg.Get get1 = (Api.CollectorMsg.Get) this;
                Api.CollectorMsg.Get get2 = (Api.CollectorMsg.Get) obj;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpAsyncReplyChannel<FSharpList<byte[]>>>(get1.item, get2.item);
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            // A null argument is never equal to a message.
            return false;
          }
        }
        else
        {
          return obj == null;
        }
      }

      /// <summary>
      /// Null and objects of other types are unequal; otherwise the typed overload decides.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        Api.CollectorMsg collectorMsg = obj as Api.CollectorMsg;
        if (collectorMsg != null)
        {
          return this.Equals(collectorMsg);
        }
        else
        {
          return false;
        }
      }
    }
  }
}
