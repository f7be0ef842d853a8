/*
 * An immutable pair of strings, an alert condition and a description, with value equality, hashing
 * and ordering over both. Ordering compares the alert text first and uses the description only to
 * break ties, with ordinal comparison of characters. Equality and hashing read the same two
 * fields, so equal rules hash alike. A null rule is ordered before any non-null one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Snmp
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class Rule : IEquatable<Rule>, IComparable<Rule>, IComparable, IStructuralEquatable, IStructuralComparable
  {
    /// <summary>
    /// Set only by the constructor and read by the property and every comparison and hashing
    /// member.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string AlertIfText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string DescriptionText;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string alertif
    {
      get
      {
        return this.AlertIfText;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string description
    {
      get
      {
        return this.DescriptionText;
      }
    }

    /// <summary>
    /// Either argument may be null; the comparison and hashing members treat a null field as a
    /// value of its own.
    /// </summary>
    public Rule(string alertif, string description)
    {
      this.AlertIfText = alertif;
      this.DescriptionText = description;
    }

    public int CompareTo(Rule obj)
    {
      if(this != null)
      {
        if(obj != null)
        {
          int comparison;
          // Ordinal comparison orders by character code, so "B" sorts before "a" whatever the
          // culture. For example, "a" against "b" returns a negative value here, and the
          // description is never looked at.
          comparison = string.CompareOrdinal(this.AlertIfText, obj.AlertIfText);
          if(comparison < 0)
          {
            return comparison;
          }
          else if(comparison > 0)
          {
            return comparison;
          }
          else
          {
            return string.CompareOrdinal(this.DescriptionText, obj.DescriptionText);
          }
        }
        else
        {
          // A non-null rule sorts after null.
          return 1;
        }
      }
      else
      {
        if(obj != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }

    public int CompareTo(object obj)
    {
      // A null argument casts to a null rule and yields 1. Any argument that is not a rule throws
      // an InvalidCastException.
      return this.CompareTo((Rule) obj);
    }

    /// <summary>
    /// The comparer argument is not used; the result matches the typed CompareTo.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      Rule other = (Rule) obj;
      if(this != null)
      {
        if(other != null)
        {
          int comparison = string.CompareOrdinal(this.AlertIfText, other.AlertIfText);
          if(comparison < 0)
          {
            return comparison;
          }
          else if(comparison > 0)
          {
            return comparison;
          }
          else
          {
            return string.CompareOrdinal(this.DescriptionText, other.DescriptionText);
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        if(other != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if(this != null)
      {
        int hash = 0;
        // Each step adds the fixed constant -1640531527 so that fields hashing to zero still change
        // the result, and shifting the running value both ways spreads its bits.
        string descriptionText = this.DescriptionText;
        int descriptionHash;
        if(descriptionText != null)
        {
          descriptionHash = descriptionText.GetHashCode();
        }
        else
        {
          descriptionHash = 0;
        }
        // On this first step the running hash is still zero, so both shifts add nothing and the
        // value is the constant plus the description hash.
        hash = -1640531527 + (descriptionHash + ((hash << 6) + (hash >> 2)));
        string alertIfText = this.AlertIfText;
        int alertIfHash;
        if(alertIfText != null)
        {
          alertIfHash = alertIfText.GetHashCode();
        }
        else
        {
          alertIfHash = 0;
        }
        // Because the alert text is mixed in second, swapping the two strings usually changes the
        // hash.
        hash = -1640531527 + (alertIfHash + ((hash << 6) + (hash >> 2)));
        return hash;
      }
      else
      {
        return 0;
      }
    }

    public sealed override int GetHashCode()
    {
      // The default hash goes through the comparer overload, whose result does not depend on the
      // comparer passed.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Strings are matched by ordinal equality, and a null field equals only another null field.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if(this != null)
      {
        Rule other = obj as Rule;
        if(other != null)
        {
          if(string.Equals(this.AlertIfText, other.AlertIfText))
          {
            return string.Equals(this.DescriptionText, other.DescriptionText);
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
        return obj == null;
      }
    }

    public bool Equals(Rule obj)
    {
      if(this != null)
      {
        if(obj != null)
        {
          if(string.Equals(this.AlertIfText, obj.AlertIfText))
          {
            return string.Equals(this.DescriptionText, obj.DescriptionText);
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
        return obj == null;
      }
    }

    public sealed override bool Equals(object obj)
    {
      // An argument of any other type, or null, gives false without the typed overload being
      // called.
      Rule other = obj as Rule;
      if(other != null)
      {
        return this.Equals(other);
      }
      else
      {
        return false;
      }
    }
  }
}
