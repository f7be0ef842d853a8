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
          int num;
          // Rules sort by alert condition first with ordinal (culture-independent) comparison, and
          // the description only breaks ties.
          num = string.CompareOrdinal(this.AlertIfText, obj.AlertIfText);
          if(num < 0)
          {
            return num;
          }
          else if(num > 0)
          {
            return num;
          }
          else
          {
            return string.CompareOrdinal(this.DescriptionText, obj.DescriptionText);
          }
        }
        else
        {
          // A null rule sorts before any non-null rule, and two nulls compare equal.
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
      // The cast throws InvalidCastException for a non-Rule object, while a null argument sorts
      // before this rule.
      return this.CompareTo((Rule) obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      // A non-Rule argument throws InvalidCastException here; the comparer argument is not used.
      Rule that = (Rule) obj;
      if(this != null)
      {
        if((Rule) obj != null)
        {
          int num = string.CompareOrdinal(this.AlertIfText, that.AlertIfText);
          if(num < 0)
          {
            return num;
          }
          else if(num > 0)
          {
            return num;
          }
          else
          {
            return string.CompareOrdinal(this.DescriptionText, that.DescriptionText);
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        if((Rule) obj != null)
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
        int num = 0;
        // Each step adds this fixed constant so that fields hashing to zero still change the
        // result, and shifting the running value both ways spreads its bits.
        int num2 = -1640531527;
        string descriptionText = this.DescriptionText;
        int num3;
        if(descriptionText != null)
        {
          num3 = descriptionText.GetHashCode();
        }
        else
        {
          num3 = 0;
        }
        // The hash folds in the description first and the alert condition second, so swapping the
        // two texts between rules usually yields a different hash.
        num = num2 + (num3 + ((num << 6) + (num >> 2)));
        int num4 = -1640531527;
        string alertIfText = this.AlertIfText;
        int num5;
        if(alertIfText != null)
        {
          num5 = alertIfText.GetHashCode();
        }
        else
        {
          num5 = 0;
        }
        num = num4 + (num5 + ((num << 6) + (num >> 2)));
        return num;
      }
      else
      {
        return 0;
      }
    }

    public sealed override int GetHashCode()
    {
      // This passes the F# generic equality comparer, though the hash is computed only from the
      // two text fields.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      if(this != null)
      {
        Rule that = obj as Rule;
        if(that != null)
        {
          // Both texts must match exactly, case-sensitive and ordinal, and this must agree with
          // GetHashCode so rules work as set and dictionary keys.
          if(string.Equals(this.AlertIfText, that.AlertIfText))
          {
            return string.Equals(this.DescriptionText, that.DescriptionText);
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
      // Any object that is not a Rule, including null, is never equal.
      Rule that = obj as Rule;
      if(that != null)
      {
        return this.Equals(that);
      }
      else
      {
        return false;
      }
    }
  }
}
