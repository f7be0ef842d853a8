/*
 * Models a closed set of credential shapes as a tagged hierarchy. The abstract V3SecurityData has
 * nested Username, Authorization, Privacy and Unknown classes, and each passes a fixed tag from 0
 * to 3 to the base constructor and keeps read-only fields set once at construction. Equality,
 * hashing and ordering on the base compare tags first and only then hand same-case pairs to helper
 * methods on Api, so those helpers never see two values of different cases. Nested view classes
 * expose the hidden fields to the debugger, and V3Username wraps a single string that is ordered
 * ordinally.
 */
namespace Snmp
{
  using System;
  using System.Collections;
  using System.Diagnostics;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using AlveNix.Cag.Common.NetworkMonitoring;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Text;
  using Newtonsoft.Json;
  using SnmpSharpNet;

  public static partial class Api
  {
    public abstract partial class V3SecurityData : IEquatable<Api.V3SecurityData>, IStructuralEquatable, IComparable<Api.V3SecurityData>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// True exactly for the Username case, since only its constructor passes tag 0 to the base.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsUsername
      {
        [DebuggerNonUserCode]
        get { return this.Tag == 0; }
      }

      /// <summary>
      /// Case discriminator: 0 Username, 1 Authorization, 2 Privacy, 3 Unknown, matching the first
      /// number in each field's CompilationMapping attribute; equality, hashing and ordering all
      /// branch on it before touching fields.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public int Tag
      {
        [DebuggerNonUserCode]
        get { return this._tag; }
      }

      [CompilerGenerated]
      [DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        // Formats the whole value with F# printf's %+0.8A structural format; the DebuggerDisplay
        // attributes on the cases call this with nq so the debugger shows the text unquoted.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<V3SecurityData, string>>(new PrintfFormat<FSharpFunc<V3SecurityData, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }

      /// <summary>
      /// Orders by case tag first, so every Username sorts before every Authorization. For example,
      /// Username (0) against Privacy (2) returns 0 - 2 = -2. Only equal tags reach
      /// Api.CompareSecurityData, which compares the fields.
      /// </summary>
      public int CompareTo(Api.V3SecurityData obj)
      {
        if (this == null)
        {
          return obj == null ? 0 : -1;
        }
        else if(obj == null)
        {
          // A non-null value sorts after null.
          return 1;
        }
        else
        {
          int tag = this._tag;
          int objTag = obj._tag;
          return tag == objTag ? Api.CompareSecurityData(this, obj, null) : tag - objTag;
        }
      }

      public int CompareTo(object obj)
      {
        // The cast throws InvalidCastException for an argument of another type; a null argument
        // stays null and yields 1 through the typed overload.
        return this.CompareTo((Api.V3SecurityData) obj);
      }

      public int CompareTo(object obj, IComparer comp)
      {
        // Casting before the null checks means a wrong-typed argument throws rather than being
        // ordered.
        Api.V3SecurityData v3SecurityData = (Api.V3SecurityData) obj;
        if (this == null)
          return obj == null ? 0 : -1;
        if (obj == null)
          return 1;
        int tag = this._tag;
        int objTag = v3SecurityData._tag;
        // Same tag-first rule as the typed overload, but the caller's comparer is passed on so the
        // field comparison can use it.
        return tag == objTag ? Api.CompareSecurityDataWith(comp, this, v3SecurityData, null) : tag - objTag;
      }

      public int GetHashCode(IEqualityComparer comp)
      {
        if (this == null)
          return 0;
        // Field hashing is delegated to Api.GetSecurityDataHash with the caller's comparer.
        return Api.GetSecurityDataHash(comp, this, null);
      }

      /// <summary>
      /// Sealed and routed through GenericEqualityComparer so the plain hash agrees with the
      /// structural hash under that comparer, staying consistent with the sealed Equals below.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (this != null)
          return obj is V3SecurityData && this._tag == ((V3SecurityData) obj)._tag && Api.SecurityDataEqualsWith(this, (V3SecurityData) obj, comp, null);
        return obj == null;
      }

      public bool Equals(Api.V3SecurityData obj)
      {
        if (this != null)
          return obj != null && this._tag == obj._tag && Api.SecurityDataEquals(this, obj, null);
        return obj == null;
      }

      public sealed override bool Equals(object obj)
      {
        // The as operator turns an argument of another type into null, which the typed overload
        // treats as unequal.
        return this.Equals(obj as Api.V3SecurityData);
      }

      /// <summary>
      /// Tag 0 case carrying only a username; the internal constructor limits creation to this
      /// assembly.
      /// </summary>
      [Serializable]
      [CompilerGenerated]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof (Api.V3SecurityData.UsernameView))]
      public class Username : Api.V3SecurityData
      {
        /// <summary>
        /// Set once in the constructor and hidden from the debugger; UsernameView shows it instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Api.V3Username item;

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public Api.V3Username Item
        {
          [DebuggerNonUserCode]
          get { return this.item; }
        }

        [DebuggerNonUserCode]
        internal Username(Api.V3Username item)
          : base(0)
        {
          this.item = item;
        }
      }

      /// <summary>
      /// Tag 1 case holding a username, a password and an SnmpAuth value, in the order the field
      /// indices 1,0 to 1,2 record.
      /// </summary>
      [Serializable]
      [CompilerGenerated]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof (Api.V3SecurityData.AuthorizationView))]
      public class Authorization : Api.V3SecurityData
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Api.V3Username item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Api.V3Password item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly SnmpAuth item3;

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public Api.V3Username Item1
        {
          [DebuggerNonUserCode]
          get { return this.item1; }
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public Api.V3Password Item2
        {
          [DebuggerNonUserCode]
          get { return this.item2; }
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        public SnmpAuth Item3
        {
          [DebuggerNonUserCode]
          get { return this.item3; }
        }

        /// <summary>
        /// Passes tag 1 to the base before storing the three parts.
        /// </summary>
        [DebuggerNonUserCode]
        internal Authorization(Api.V3Username item1, Api.V3Password item2, SnmpAuth item3)
          : base(1)
        {
          this.item1 = item1;
          this.item2 = item2;
          this.item3 = item3;
        }
      }

      /// <summary>
      /// Tag 2 case holding the Authorization parts followed by an encryption key and an SnmpEnc
      /// value; field indices 2,0 to 2,4 keep that order.
      /// </summary>
      [Serializable]
      [DebuggerTypeProxy(typeof (Api.V3SecurityData.PrivacyView))]
      [CompilerGenerated]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Privacy : Api.V3SecurityData
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Api.V3Username item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Api.V3Password item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly SnmpAuth item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Api.V3EncryptionKey item4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly SnmpEnc item5;

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public Api.V3Username Item1
        {
          [DebuggerNonUserCode]
          get { return this.item1; }
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public Api.V3Password Item2
        {
          [DebuggerNonUserCode]
          get { return this.item2; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
        [DebuggerNonUserCode]
        public SnmpAuth Item3
        {
          [DebuggerNonUserCode]
          get { return this.item3; }
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 3)]
        public Api.V3EncryptionKey Item4
        {
          [DebuggerNonUserCode]
          get { return this.item4; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 4)]
        [DebuggerNonUserCode]
        public SnmpEnc Item5
        {
          [DebuggerNonUserCode]
          get { return this.item5; }
        }

        /// <summary>
        /// Passes tag 2 to the base, then stores the five parts unchanged.
        /// </summary>
        [DebuggerNonUserCode]
        internal Privacy(Api.V3Username item1, Api.V3Password item2, SnmpAuth item3, Api.V3EncryptionKey item4, SnmpEnc item5)
          : base(2)
        {
          this.item1 = item1;
          this.item2 = item2;
          this.item3 = item3;
          this.item4 = item4;
          this.item5 = item5;
        }
      }

      /// <summary>
      /// Tag 3 case in which each part is an FSharpOption, so the username, password or key may
      /// each be absent; it holds no SnmpAuth or SnmpEnc value.
      /// </summary>
      [Serializable]
      [CompilerGenerated]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof (Api.V3SecurityData.UnknownView))]
      public class Unknown : Api.V3SecurityData
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<Api.V3Username> item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<Api.V3Password> item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<Api.V3EncryptionKey> item3;

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        [DebuggerNonUserCode]
        public FSharpOption<Api.V3Username> Item1
        {
          [DebuggerNonUserCode]
          get { return this.item1; }
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        public FSharpOption<Api.V3Password> Item2
        {
          [DebuggerNonUserCode]
          get { return this.item2; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 2)]
        [DebuggerNonUserCode]
        public FSharpOption<Api.V3EncryptionKey> Item3
        {
          [DebuggerNonUserCode]
          get { return this.item3; }
        }

        /// <summary>
        /// Passes tag 3 to the base; the options are stored as given.
        /// </summary>
        [DebuggerNonUserCode]
        internal Unknown(FSharpOption<Api.V3Username> item1, FSharpOption<Api.V3Password> item2, FSharpOption<Api.V3EncryptionKey> item3)
          : base(3)
        {
          this.item1 = item1;
          this.item2 = item2;
          this.item3 = item3;
        }
      }

      /// <summary>
      /// Debugger proxy named by the DebuggerTypeProxy attribute on Username; it reads the internal
      /// field directly because that field is hidden by DebuggerBrowsable Never.
      /// </summary>
      [CompilerGenerated]
      internal class UsernameView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Api.V3SecurityData.Username _obj;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public Api.V3Username Item
        {
          [DebuggerNonUserCode]
          get { return this._obj.item; }
        }

        [DebuggerNonUserCode]
        public UsernameView(Api.V3SecurityData.Username obj)
        {
          this._obj = obj;
        }
      }

      /// <summary>
      /// Debugger proxy for Authorization, exposing its three hidden fields under the same names
      /// and field indices as the case itself.
      /// </summary>
      [CompilerGenerated]
      internal class AuthorizationView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Api.V3SecurityData.Authorization _obj;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public Api.V3Username Item1
        {
          [DebuggerNonUserCode]
          get { return this._obj.item1; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        [DebuggerNonUserCode]
        public Api.V3Password Item2
        {
          [DebuggerNonUserCode]
          get { return this._obj.item2; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        [DebuggerNonUserCode]
        public SnmpAuth Item3
        {
          [DebuggerNonUserCode]
          get { return this._obj.item3; }
        }

        [DebuggerNonUserCode]
        public AuthorizationView(Api.V3SecurityData.Authorization obj)
        {
          this._obj = obj;
        }
      }

      /// <summary>
      /// Debugger proxy for Privacy, exposing all five hidden fields in their declared order.
      /// </summary>
      [CompilerGenerated]
      internal class PrivacyView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Api.V3SecurityData.Privacy _obj;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Api.V3Username Item1
        {
          [DebuggerNonUserCode]
          get { return this._obj.item1; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        [DebuggerNonUserCode]
        public Api.V3Password Item2
        {
          [DebuggerNonUserCode]
          get { return this._obj.item2; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
        [DebuggerNonUserCode]
        public SnmpAuth Item3
        {
          [DebuggerNonUserCode]
          get { return this._obj.item3; }
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 3)]
        public Api.V3EncryptionKey Item4
        {
          [DebuggerNonUserCode]
          get { return this._obj.item4; }
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 4)]
        public SnmpEnc Item5
        {
          [DebuggerNonUserCode]
          get { return this._obj.item5; }
        }

        [DebuggerNonUserCode]
        public PrivacyView(Api.V3SecurityData.Privacy obj)
        {
          this._obj = obj;
        }
      }

      /// <summary>
      /// Debugger proxy for Unknown; each property shows the option as stored, so an absent part
      /// appears as None.
      /// </summary>
      [CompilerGenerated]
      internal class UnknownView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Api.V3SecurityData.Unknown _obj;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public FSharpOption<Api.V3Username> Item1
        {
          [DebuggerNonUserCode]
          get { return this._obj.item1; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        [DebuggerNonUserCode]
        public FSharpOption<Api.V3Password> Item2
        {
          [DebuggerNonUserCode]
          get { return this._obj.item2; }
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 3, 2)]
        public FSharpOption<Api.V3EncryptionKey> Item3
        {
          [DebuggerNonUserCode]
          get { return this._obj.item3; }
        }

        [DebuggerNonUserCode]
        public UnknownView(Api.V3SecurityData.Unknown obj)
        {
          this._obj = obj;
        }
      }
    }

    [CompilationMapping(SourceConstructFlags.SumType)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public partial class V3Username : IEquatable<Api.V3Username>, IStructuralEquatable, IComparable<Api.V3Username>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// The wrapped name; it may be null, because both the constructor and NewV3Username store the
      /// argument without checks.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item;

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode]
        get { return this.item; }
      }

      /// <summary>
      /// Always 0 because V3Username has a single case.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag
      {
        [DebuggerNonUserCode]
        get { return 0; }
      }

      [CompilerGenerated]
      [DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<V3Username, string>>(new PrintfFormat<FSharpFunc<V3Username, string>, Unit, string, string>("%+0.8A")).Invoke(this);
      }

      /// <summary>
      /// Public way to build a V3Username, since the constructor is internal.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static Api.V3Username NewV3Username(string item)
      {
        return new V3Username(item);
      }

      /// <summary>
      /// Null sorts before non-null. Otherwise string.CompareOrdinal compares UTF-16 code units, so
      /// case matters: "Admin" against "admin" compares 'A' (65) with 'a' (97), gives a negative
      /// result and places "Admin" first.
      /// </summary>
      public int CompareTo(Api.V3Username obj)
      {
        return this == null ? (obj == null ? 0 : -1) : (obj == null ? 1 : string.CompareOrdinal(this.item, obj.item));
      }

      public int CompareTo(object obj)
      {
        // A wrong-typed argument throws InvalidCastException; null becomes a null V3Username and
        // yields 1.
        return this.CompareTo((V3Username) obj);
      }

      public int CompareTo(object obj, IComparer comp)
      {
        // The cast runs before the null checks, so an argument of another type throws; ordering
        // then follows the same ordinal rule as the typed overload.
        Api.V3Username v3Username = (Api.V3Username) obj;
        if (this == null)
          return obj == null ? 0 : -1;
        return obj == null ? 1 : string.CompareOrdinal(this.item, v3Username.item);
      }

      /// <summary>
      /// Stores the string as given; outside code goes through NewV3Username.
      /// </summary>
      [DebuggerNonUserCode]
      internal V3Username(string item)
      {
        this.item = item;
      }
    }
  }
}
