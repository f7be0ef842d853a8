/*
 * Defines the value types for SNMP requests: MonitorData (an OID with its description and an alert
 * rule), one request record each for protocol versions 1, 2 and 3, and V3SecurityData, a tagged
 * union for v3 credentials. The v1 and v2 records pair an IdInfo and an optional MonitorData with
 * an optional community string. The v3 record has an optional context, a required V3SecurityData
 * and an optional agent engine instead. All of these types implement field-by-field equality and
 * hashing, and all except V3RequestData also implement ordering, so instances can serve as
 * dictionary keys, set members or sort inputs. A V3SecurityData value gets its case from a static
 * New… factory, and callers test the case through the Is… properties.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Text;
using AlveNix.Cag.Common.NetworkMonitoring;

namespace Snmp
{
  public static partial class Api
  {
    public sealed partial class MonitorData : global::System.IEquatable<MonitorData>, global::System.Collections.IStructuralEquatable, global::System.IComparable<MonitorData>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Stores the five values as given, without checks, so any of the strings may be null; Equals
      /// treats two nulls as equal and GetHashCode hashes a null string to 0.
      /// </summary>
      public MonitorData(string oid, string oidDescription, string ruleAlert, string ruleDesc, bool ruleEnabled)
      {
        this.oidValue = oid;
        this.oidDescriptionValue = oidDescription;
        this.ruleAlertValue = ruleAlert;
        this.ruleDescValue = ruleDesc;
        this.ruleEnabledValue = ruleEnabled;
      }

      /// <summary>
      /// Returns 1 when obj is null, so a null sorts before any instance; for a non-null obj the
      /// order comes entirely from Api.CompareMonitorData.
      /// </summary>
      public int CompareTo(Api.MonitorData obj)
      {
        if (this != null)
        {
          if (obj != null)
            return Api.CompareMonitorData(this, obj, null);
          else
            return 1;
        }
        else if (obj != null)
          return -1;
        else
          return 0;
      }

      /// <summary>
      /// The cast throws InvalidCastException for an object of another type, while a null obj casts
      /// to null and then yields 1 through the typed overload.
      /// </summary>
      public int CompareTo(object obj)
      {
        return this.CompareTo((Api.MonitorData) obj);
      }

      /// <summary>
      /// Casts before the null test, so an object of another type throws while null still gives 1;
      /// for two instances the result comes from Api.CompareMonitorDataOrdinal, not from the helper
      /// the typed overload calls.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        Api.MonitorData monitorData = (Api.MonitorData) obj;
        if (this != null)
        {
          if (obj != null)
            return Api.CompareMonitorDataOrdinal(this, monitorData, null);
          else
            return 1;
        }
        else if (obj != null)
          return -1;
        else
          return 0;
      }

      /// <summary>
      /// Folds the fields into h from last to first: ruleEnabled, ruleDesc, ruleAlert,
      /// oidDescription, then oid. Each step adds the field's hash, a shifted copy of h and a fixed
      /// constant, so the same values in different fields give different results. For example, with
      /// ruleEnabled true the first step gives -1640531527 + (1 + 0) = -1640531526. Additions wrap
      /// on overflow in C#'s default unchecked context.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          int h = 0;
          // The bool contributes 1 or 0. h >> 2 is an arithmetic shift, so a negative h keeps its
          // sign bit while it is mixed.
          h = -1640531527 + ((this.ruleEnabledValue ? 1 : 0) + ((h << 6) + (h >> 2)));
          string ruleDesc = this.ruleDescValue;
          // A null string contributes 0 instead of throwing, which keeps the hash consistent with
          // Equals, where two null strings are equal.
          int ruleDescHash = ruleDesc != null ? ruleDesc.GetHashCode() : 0;
          h = -1640531527 + (ruleDescHash + ((h << 6) + (h >> 2)));
          string ruleAlert = this.ruleAlertValue;
          int ruleAlertHash = ruleAlert != null ? ruleAlert.GetHashCode() : 0;
          h = -1640531527 + (ruleAlertHash + ((h << 6) + (h >> 2)));
          string oidDescription = this.oidDescriptionValue;
          int oidDescriptionHash = oidDescription != null ? oidDescription.GetHashCode() : 0;
          h = -1640531527 + (oidDescriptionHash + ((h << 6) + (h >> 2)));
          string oid = this.oidValue;
          int oidHash = oid != null ? oid.GetHashCode() : 0;
          // oid is mixed in last, so it passes through only one shift step before the result is
          // returned.
          h = -1640531527 + (oidHash + ((h << 6) + (h >> 2)));
          return h;
        }
        else
          return 0;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public sealed override int GetHashCode()
      {
        // Passes the F# generic equality comparer to the overload above; because that overload
        // hashes each string with its own GetHashCode, the result is the same for any comparer.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Compares oid, oidDescription, ruleAlert, ruleDesc and then ruleEnabled, stopping at the
      /// first mismatch. object.Equals on two strings is ordinal value equality, and null equals
      /// only null. A null obj or one of another type gives false.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          // The as cast yields null for a foreign type, so a mismatched type falls through to
          // false instead of throwing.
          Api.MonitorData monitorData = obj as Api.MonitorData;
          if (monitorData != null)
          {
            if (object.Equals((object) this.oidValue, (object) monitorData.oidValue))
            {
              if (object.Equals((object) this.oidDescriptionValue, (object) monitorData.oidDescriptionValue))
              {
                if (object.Equals((object) this.ruleAlertValue, (object) monitorData.ruleAlertValue))
                {
                  if (object.Equals((object) this.ruleDescValue, (object) monitorData.ruleDescValue))
                    return this.ruleEnabledValue == monitorData.ruleEnabledValue;
                  else
                    return false;
                }
                else
                  return false;
              }
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return !(obj != null);
      }

      /// <summary>
      /// Same field order and string rules as the comparer overload, without a cast; a null obj
      /// gives false.
      /// </summary>
      public bool Equals(Api.MonitorData obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (object.Equals((object) this.oidValue, (object) obj.oidValue))
            {
              if (object.Equals((object) this.oidDescriptionValue, (object) obj.oidDescriptionValue))
              {
                if (object.Equals((object) this.ruleAlertValue, (object) obj.ruleAlertValue))
                {
                  if (object.Equals((object) this.ruleDescValue, (object) obj.ruleDescValue))
                    return this.ruleEnabledValue == obj.ruleEnabledValue;
                  else
                    return false;
                }
                else
                  return false;
              }
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return !(obj != null);
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public sealed override bool Equals(object obj)
      {
        // Routes through the typed overload after an as cast, so null or any object that is not a
        // MonitorData gives false.
        Api.MonitorData monitorData = obj as Api.MonitorData;
        if (monitorData != null)
          return this.Equals(monitorData);
        else
          return false;
      }
    }

    /// <summary>
    /// Immutable record for a version 1 request with three fields. The CompilationMapping
    /// attributes mark it as an F# record and give its properties field indexes 0 to 2, which F#
    /// reflection uses to recover the field order.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class V1RequestData : global::System.IEquatable<V1RequestData>, global::System.Collections.IStructuralEquatable, global::System.IComparable<V1RequestData>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// The backing fields are internal and hidden from the debugger; the constructor sets them
      /// and the lower-case properties expose them read-only.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal Api.IdInfo IdInfoValue;
      /// <summary>
      /// An F# option, in which None is represented by null and Some wraps a MonitorData.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpOption<Api.MonitorData> MonitorDataValue;
      /// <summary>
      /// Optional community string; None is null, so this field may legitimately be null.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpOption<string> CommunityValue;

      /// <summary>
      /// Field index 0 makes idInfo the first record field, matching its first place in CompareTo,
      /// Equals and the nested if-chains below.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public Api.IdInfo idInfo
      {
        get
        {
          return this.IdInfoValue;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public FSharpOption<Api.MonitorData> monitorData
      {
        get
        {
          return this.MonitorDataValue;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public FSharpOption<string> community
      {
        get
        {
          return this.CommunityValue;
        }
      }

      /// <summary>
      /// Stores the three arguments as given, without validation; pass None (null) for an absent
      /// option.
      /// </summary>
      public V1RequestData(Api.IdInfo idInfo, FSharpOption<Api.MonitorData> monitorData, FSharpOption<string> community)
      {
        this.IdInfoValue = idInfo;
        this.MonitorDataValue = monitorData;
        this.CommunityValue = community;
      }

      /// <summary>
      /// Orders lexicographically: idInfo first, then monitorData, then community, with each later
      /// field consulted only on a tie. The options use F# generic comparison, under which None
      /// sorts before any Some. For example, if the idInfo values are equal, this has Some monitor
      /// data and obj has None, the result is positive and community is never compared.
      /// </summary>
      public int CompareTo(Api.V1RequestData obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            // IdInfo is compared through its comparer-taking overload with the F# generic
            // comparer, the same comparer the option fields use below.
            int idInfoComparison = this.IdInfoValue.CompareTo(obj.IdInfoValue, LanguagePrimitives.GenericComparer);
            if (idInfoComparison < 0)
              return idInfoComparison;
            else if (idInfoComparison > 0)
              return idInfoComparison;
            // Comparing two Some values unwraps them and compares the MonitorData inside through
            // its own comparison.
            int monitorDataComparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Api.MonitorData>>(LanguagePrimitives.GenericComparer, this.MonitorDataValue, obj.MonitorDataValue);
            if (monitorDataComparison < 0)
              return monitorDataComparison;
            else if (monitorDataComparison > 0)
              return monitorDataComparison;
            else
              return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.CommunityValue, obj.CommunityValue);
          }
          else
            return 1;
        }
        else if (obj != null)
          return -1;
        else
          return 0;
      }

      public int CompareTo(object obj)
      {
        // A V2RequestData or any other type throws InvalidCastException here; null reaches the
        // typed overload and gives 1.
        return this.CompareTo((Api.V1RequestData) obj);
      }

      /// <summary>
      /// Uses the same lexicographic order as the typed overload, but passes the supplied comparer
      /// into every field comparison, so the caller's comparer also controls the nested ordering.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        Api.V1RequestData v1RequestData = (Api.V1RequestData) obj;
        if (this != null)
        {
          if (obj != null)
          {
            int idInfoComparison = this.IdInfoValue.CompareTo(v1RequestData.IdInfoValue, comp);
            if (idInfoComparison < 0)
              return idInfoComparison;
            if (idInfoComparison > 0)
              return idInfoComparison;
            int monitorDataComparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Api.MonitorData>>(comp, this.MonitorDataValue, v1RequestData.MonitorDataValue);
            if (monitorDataComparison < 0)
              return monitorDataComparison;
            if (monitorDataComparison > 0)
              return monitorDataComparison;
            else
              return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.CommunityValue, v1RequestData.CommunityValue);
          }
          else
            return 1;
        }
        else if (obj != null)
          return -1;
        else
          return 0;
      }

      /// <summary>
      /// Folds community, then monitorData, then idInfo into h with the same shift-and-add step as
      /// MonitorData, hashing each field with the supplied comparer. A None option hashes to 0
      /// under F# generic hashing.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          int h = 0;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.CommunityValue) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Api.MonitorData>>(comp, this.MonitorDataValue) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (this.IdInfoValue.GetHashCode(comp) + ((h << 6) + (h >> 2)));
          return h;
        }
        else
          return 0;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public sealed override int GetHashCode()
      {
        // Passes the F# generic equality comparer to the overload above, so the hash agrees with
        // Equals(object), which dictionaries and hash sets rely on.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Checks idInfo, then monitorData, then community with the supplied comparer and stops at
      /// the first difference; an obj that is not a V1RequestData gives false.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          Api.V1RequestData v1RequestData = obj as Api.V1RequestData;
          if (v1RequestData != null)
          {
            if (this.IdInfoValue.Equals(v1RequestData.IdInfoValue, comp))
            {
              // Two None values are both null and compare equal. None against Some is unequal. Two
              // Some values are compared by their MonitorData contents.
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Api.MonitorData>>(comp, this.MonitorDataValue, v1RequestData.MonitorDataValue))
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.CommunityValue, v1RequestData.CommunityValue);
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return !(obj != null);
      }

      /// <summary>
      /// For the option fields this typed overload uses F# equivalence-relation equality, in which
      /// NaN equals NaN; the overload above follows whatever comp dictates. idInfo is compared
      /// through its own Equals.
      /// </summary>
      public bool Equals(Api.V1RequestData obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (this.IdInfoValue.Equals(obj.IdInfoValue))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<Api.MonitorData>>(this.MonitorDataValue, obj.MonitorDataValue))
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.CommunityValue, obj.CommunityValue);
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return !(obj != null);
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public sealed override bool Equals(object obj)
      {
        // A null obj, or one of another request version, fails the as cast and gives false before
        // any field is compared.
        Api.V1RequestData v1RequestData = obj as Api.V1RequestData;
        if (v1RequestData != null)
          return this.Equals(v1RequestData);
        else
          return false;
      }
    }

    /// <summary>
    /// Has the same shape and rules as V1RequestData: an IdInfo, an optional MonitorData and an
    /// optional community string. Because it is a separate type, a v1 and a v2 request with
    /// identical fields are never equal, and ordering them against each other throws.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class V2RequestData : global::System.IEquatable<V2RequestData>, global::System.Collections.IStructuralEquatable, global::System.IComparable<V2RequestData>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Internal backing fields, set once by the constructor and exposed through the read-only
      /// properties.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal Api.IdInfo IdInfoValue;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpOption<Api.MonitorData> MonitorDataValue;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpOption<string> CommunityValue;

      /// <summary>
      /// Field index 0; the indexes 0 to 2 match the order that CompareTo and Equals visit the
      /// fields.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public Api.IdInfo idInfo
      {
        get
        {
          return this.IdInfoValue;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public FSharpOption<Api.MonitorData> monitorData
      {
        get
        {
          return this.MonitorDataValue;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public FSharpOption<string> community
      {
        get
        {
          return this.CommunityValue;
        }
      }

      /// <summary>
      /// Stores the arguments as given; an absent monitorData or community is passed as None.
      /// </summary>
      public V2RequestData(Api.IdInfo idInfo, FSharpOption<Api.MonitorData> monitorData, FSharpOption<string> community)
      {
        this.IdInfoValue = idInfo;
        this.MonitorDataValue = monitorData;
        this.CommunityValue = community;
      }

      /// <summary>
      /// Same as V1RequestData.CompareTo: idInfo, then monitorData, then community, where a null
      /// obj sorts first and None sorts before Some.
      /// </summary>
      public int CompareTo(Api.V2RequestData obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            int idInfoComparison = this.IdInfoValue.CompareTo(obj.IdInfoValue, LanguagePrimitives.GenericComparer);
            if (idInfoComparison < 0)
              return idInfoComparison;
            else if (idInfoComparison > 0)
              return idInfoComparison;
            // Reached only when the idInfo values tie; a nonzero result here decides the order
            // without looking at community.
            int monitorDataComparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Api.MonitorData>>(LanguagePrimitives.GenericComparer, this.MonitorDataValue, obj.MonitorDataValue);
            if (monitorDataComparison < 0)
              return monitorDataComparison;
            else if (monitorDataComparison > 0)
              return monitorDataComparison;
            else
              return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.CommunityValue, obj.CommunityValue);
          }
          else
            return 1;
        }
        else if (obj != null)
          return -1;
        else
          return 0;
      }

      public int CompareTo(object obj)
      {
        // Passing a V1RequestData throws InvalidCastException, so a collection mixing v1 and v2
        // records cannot be sorted.
        return this.CompareTo((Api.V2RequestData) obj);
      }

      /// <summary>
      /// Casts first, then compares field by field, passing comp into each nested comparison.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        Api.V2RequestData v2RequestData = (Api.V2RequestData) obj;
        if (this != null)
        {
          if (obj != null)
          {
            int idInfoComparison = this.IdInfoValue.CompareTo(v2RequestData.IdInfoValue, comp);
            if (idInfoComparison < 0)
              return idInfoComparison;
            if (idInfoComparison > 0)
              return idInfoComparison;
            int monitorDataComparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Api.MonitorData>>(comp, this.MonitorDataValue, v2RequestData.MonitorDataValue);
            if (monitorDataComparison < 0)
              return monitorDataComparison;
            if (monitorDataComparison > 0)
              return monitorDataComparison;
            else
              return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.CommunityValue, v2RequestData.CommunityValue);
          }
          else
            return 1;
        }
        else if (obj != null)
          return -1;
        else
          return 0;
      }

      /// <summary>
      /// Uses the same fold order and constant as V1RequestData, so a v1 and a v2 record with
      /// identical fields hash the same; they stay apart in hashed collections only because Equals
      /// rejects the other type.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          int h = 0;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.CommunityValue) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Api.MonitorData>>(comp, this.MonitorDataValue) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (this.IdInfoValue.GetHashCode(comp) + ((h << 6) + (h >> 2)));
          return h;
        }
        else
          return 0;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public sealed override int GetHashCode()
      {
        // Uses the F# generic equality comparer, so the hash matches Equals(object).
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Checks the fields in declaration order with comp and stops at the first mismatch; a
      /// foreign type or null gives false.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          Api.V2RequestData v2RequestData = obj as Api.V2RequestData;
          if (v2RequestData != null)
          {
            if (this.IdInfoValue.Equals(v2RequestData.IdInfoValue, comp))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Api.MonitorData>>(comp, this.MonitorDataValue, v2RequestData.MonitorDataValue))
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.CommunityValue, v2RequestData.CommunityValue);
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return !(obj != null);
      }

      /// <summary>
      /// Option fields use equivalence-relation equality; a null obj gives false.
      /// </summary>
      public bool Equals(Api.V2RequestData obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (this.IdInfoValue.Equals(obj.IdInfoValue))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<Api.MonitorData>>(this.MonitorDataValue, obj.MonitorDataValue))
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.CommunityValue, obj.CommunityValue);
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return !(obj != null);
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public sealed override bool Equals(object obj)
      {
        // An as cast followed by the typed Equals; null or a non-V2 object gives false.
        Api.V2RequestData v2RequestData = obj as Api.V2RequestData;
        if (v2RequestData != null)
          return this.Equals(v2RequestData);
        else
          return false;
      }
    }

    /// <summary>
    /// Record for a version 3 request with five fields: IdInfo, an optional MonitorData, an
    /// optional context, a required V3SecurityData and an optional V3AgentEngineData. Unlike the v1
    /// and v2 records it implements equality and hashing but not IComparable, so it cannot be
    /// sorted or used as a key in an ordered collection.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class V3RequestData : global::System.IEquatable<V3RequestData>, global::System.Collections.IStructuralEquatable
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal Api.IdInfo IdInfoValue;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpOption<Api.MonitorData> MonitorDataValue;
      /// <summary>
      /// Optional context string; it takes the place that the community string has in the v1 and v2
      /// records.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpOption<string> ContextValue;
      /// <summary>
      /// Not an option: every v3 request carries a security case, although the Unknown case may
      /// itself hold no credentials.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal Api.V3SecurityData SecurityValue;
      /// <summary>
      /// Optional agent engine data; None is null.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpOption<Api.V3AgentEngineData> AgentEngineValue;

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public Api.IdInfo idInfo
      {
        get
        {
          return this.IdInfoValue;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public FSharpOption<Api.MonitorData> monitorData
      {
        get
        {
          return this.MonitorDataValue;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public FSharpOption<string> context
      {
        get
        {
          return this.ContextValue;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public Api.V3SecurityData security
      {
        get
        {
          return this.SecurityValue;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
      public FSharpOption<Api.V3AgentEngineData> agentEngine
      {
        get
        {
          return this.AgentEngineValue;
        }
      }

      /// <summary>
      /// Stores all five values unchecked, in the same order as the field indexes 0 to 4.
      /// </summary>
      public V3RequestData(Api.IdInfo idInfo, FSharpOption<Api.MonitorData> monitorData, FSharpOption<string> context, Api.V3SecurityData security, FSharpOption<Api.V3AgentEngineData> agentEngine)
      {
        this.IdInfoValue = idInfo;
        this.MonitorDataValue = monitorData;
        this.ContextValue = context;
        this.SecurityValue = security;
        this.AgentEngineValue = agentEngine;
      }

      /// <summary>
      /// Folds agentEngine, security, context, monitorData and then idInfo into h, last field
      /// first, with the same shift-and-add step as the other records; a None option contributes 0.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          int h = 0;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Api.V3AgentEngineData>>(comp, this.AgentEngineValue) + ((h << 6) + (h >> 2)));
          // The security value is hashed through its own comparer-taking method, so both the
          // chosen union case and its contents affect the result.
          h = -1640531527 + (this.SecurityValue.GetHashCode(comp) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.ContextValue) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Api.MonitorData>>(comp, this.MonitorDataValue) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (this.IdInfoValue.GetHashCode(comp) + ((h << 6) + (h >> 2)));
          return h;
        }
        else
          return 0;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public sealed override int GetHashCode()
      {
        // Uses the F# generic equality comparer so that the hash matches Equals(object).
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Compares idInfo, monitorData, context, security and agentEngine in that order with comp,
      /// stopping at the first mismatch; a foreign type or null gives false.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          Api.V3RequestData v3RequestData = obj as Api.V3RequestData;
          if (v3RequestData != null)
          {
            if (this.IdInfoValue.Equals(v3RequestData.IdInfoValue, comp))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Api.MonitorData>>(comp, this.MonitorDataValue, v3RequestData.MonitorDataValue))
              {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.ContextValue, v3RequestData.ContextValue))
                {
                  // Security values that hold different union cases are unequal, even if they
                  // share a username.
                  if (this.SecurityValue.Equals(v3RequestData.SecurityValue, comp))
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Api.V3AgentEngineData>>(comp, this.AgentEngineValue, v3RequestData.AgentEngineValue);
                  else
                    return false;
                }
                else
                  return false;
              }
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return !(obj != null);
      }

      /// <summary>
      /// Typed equality: idInfo and security use their own Equals, and the three option fields use
      /// equivalence-relation equality.
      /// </summary>
      public bool Equals(Api.V3RequestData obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (this.IdInfoValue.Equals(obj.IdInfoValue))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<Api.MonitorData>>(this.MonitorDataValue, obj.MonitorDataValue))
              {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.ContextValue, obj.ContextValue))
                {
                  if (this.SecurityValue.Equals(obj.SecurityValue))
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<Api.V3AgentEngineData>>(this.AgentEngineValue, obj.AgentEngineValue);
                  else
                    return false;
                }
                else
                  return false;
              }
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return !(obj != null);
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public sealed override bool Equals(object obj)
      {
        // An as cast followed by the typed Equals; null or any other type gives false.
        Api.V3RequestData v3RequestData = obj as Api.V3RequestData;
        if (v3RequestData != null)
          return this.Equals(v3RequestData);
        else
          return false;
      }
    }

    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    public abstract partial class V3SecurityData : global::System.IEquatable<V3SecurityData>, global::System.Collections.IStructuralEquatable, global::System.IComparable<V3SecurityData>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Identifies the union case. The Is properties test 1 for Authorization, 2 for Privacy and 3
      /// for Unknown, and the UnionCase index 0 belongs to Username. The field is readonly, so a
      /// value never changes case after construction.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      /// <summary>
      /// The constructor is internal, so only types in this assembly, such as the nested case
      /// classes the factories create, can derive from this type and set the tag.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal V3SecurityData(int _tag)
      {
        this._tag = _tag;
      }

      /// <summary>
      /// Unknown is the only case in which username, password and encryption key are all optional;
      /// it has no SnmpAuth or SnmpEnc setting.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
      public static Api.V3SecurityData NewUnknown(FSharpOption<Api.V3Username> item1, FSharpOption<Api.V3Password> item2, FSharpOption<Api.V3EncryptionKey> item3)
      {
        // The upcast hides the concrete case class, so callers distinguish cases through the Is
        // properties.
        return (Api.V3SecurityData) new Api.V3SecurityData.Unknown(item1, item2, item3);
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUnknown
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          // True only for values built by NewUnknown, whose tag is 3.
          return this._tag == 3;
        }
      }

      /// <summary>
      /// Privacy carries the most data: username, password, SnmpAuth, encryption key and SnmpEnc,
      /// all required.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
      public static Api.V3SecurityData NewPrivacy(Api.V3Username item1, Api.V3Password item2, SnmpAuth item3, Api.V3EncryptionKey item4, SnmpEnc item5)
      {
        // Builds the nested Privacy case, passing the five arguments in order.
        return (Api.V3SecurityData) new Api.V3SecurityData.Privacy(item1, item2, item3, item4, item5);
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsPrivacy
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          // True only for values built by NewPrivacy, whose tag is 2.
          return this._tag == 2;
        }
      }

      /// <summary>
      /// Authorization carries a username, a password and an SnmpAuth setting, but no encryption
      /// key or SnmpEnc.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
      public static Api.V3SecurityData NewAuthorization(Api.V3Username item1, Api.V3Password item2, SnmpAuth item3)
      {
        // Builds the nested Authorization case, passing the three arguments in order.
        return (Api.V3SecurityData) new Api.V3SecurityData.Authorization(item1, item2, item3);
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsAuthorization
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          // True only for values built by NewAuthorization, whose tag is 1.
          return this._tag == 1;
        }
      }

      /// <summary>
      /// Username holds a single required username and no password, key or algorithm settings; its
      /// UnionCase index is 0.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
      public static Api.V3SecurityData NewUsername(Api.V3Username item)
      {
        // Builds the nested Username case from the one argument and returns it as the base type.
        return (Api.V3SecurityData) new Api.V3SecurityData.Username(item);
      }
    }
  }
}
