/*
 * Defines two comparable, hashable value types. SnmpValue is a choice between a text value and a
 * double. Op is a fixed set of nine comparison and string-match operators. Each type exposes an
 * integer Tag that drives ordering, equality and hashing: values with different tags are ordered
 * by tag alone, and only values with the same tag compare their payloads. Outside the assembly,
 * instances come from the static factories and the singleton properties, because the constructors
 * are internal.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Snmp
{
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class SnmpValue : IEquatable<SnmpValue>, IStructuralEquatable, IComparable<SnmpValue>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Seed added into every hash. String and Float hashes differ in the tag term that is mixed
        /// in after it.
        /// </summary>
        private const int HashSeed = -1640531527;

        /// <summary>
        /// The internal constructor keeps other assemblies from deriving further cases. Tag, the
        /// casts in comparison and equality, and hashing all assume an instance is either Float or
        /// String.
        /// </summary>
        internal SnmpValue()
        {
        }

        public static SnmpValue NewFloat(double item)
        {
            return new Float(item);
        }

        public bool IsFloat
        {
            get { return this is Float; }
        }

        public static SnmpValue NewString(string item)
        {
            return new String(item);
        }

        public bool IsString
        {
            get { return this is String; }
        }

        /// <summary>
        /// String is 0 and Float is 1, so in any sort using CompareTo every String precedes every
        /// Float.
        /// </summary>
        public int Tag
        {
            get { return this is Float ? 1 : 0; }
        }

        internal object __DebugDisplay()
        {
            // Formats the value with the F# core structured "%A" printer for the debugger display.
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<SnmpValue, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public int CompareTo(SnmpValue obj)
        {
            return CompareWith(obj, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// A null argument casts to null and yields 1. An argument that is not an SnmpValue throws
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((SnmpValue)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareWith((SnmpValue)obj, comp);
        }

        private int CompareWith(SnmpValue other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }

            int thisTag = Tag;
            int otherTag = other.Tag;
            // Different cases order by tag difference. For example, String against Float gives 0 -
            // 1 = -1.
            if (thisTag != otherTag)
            {
                return thisTag - otherTag;
            }

            if (this is String)
            {
                // Ordinal comparison goes by character codes and ignores culture. A null item
                // sorts below any non-null string.
                return string.CompareOrdinal(((String)this).item, ((String)other).item);
            }

            double x = ((Float)this).item;
            double y = ((Float)other).item;
            if (x < y)
            {
                return -1;
            }
            if (x > y)
            {
                return 1;
            }
            // Falling past these three checks means at least one side is NaN. The comparer passed
            // in then decides the order.
            if (x == y)
            {
                return 0;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, x, y);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            String text = this as String;
            if (text != null)
            {
                int stringTag = 0;
                int itemHash = text.item != null ? text.item.GetHashCode() : 0;
                // With tag 0 the shift term adds nothing, so a String hashes as seed plus its text
                // hash. A null item contributes 0.
                return HashSeed + (itemHash + ((stringTag << 6) + (stringTag >> 2)));
            }

            Float number = (Float)this;
            int floatTag = 1;
            // With tag 1 the term is (1 << 6) + (1 >> 2) = 64. It is added to the double's hash,
            // which is computed through the supplied comparer.
            return HashSeed + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, number.item) + ((floatTag << 6) + (floatTag >> 2)));
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// This overload compares doubles with ==. Two NaN Floats are therefore unequal here, while
        /// Equals(SnmpValue) treats them as equal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            SnmpValue other = obj as SnmpValue;
            if (other == null || Tag != other.Tag)
            {
                return false;
            }

            if (this is String)
            {
                // Static string.Equals compares ordinally and treats two null items as equal.
                return string.Equals(((String)this).item, ((String)other).item);
            }
            return ((Float)this).item == ((Float)other).item;
        }

        public bool Equals(SnmpValue obj)
        {
            if (obj == null || Tag != obj.Tag)
            {
                return false;
            }

            if (this is String)
            {
                return string.Equals(((String)this).item, ((String)obj).item);
            }

            double x = ((Float)this).item;
            double y = ((Float)obj).item;
            // NaN never equals itself under ==. This check makes a NaN Float equal to another NaN
            // Float through this overload and the object override.
            if (double.IsNaN(x) && double.IsNaN(y))
            {
                return true;
            }
            return x == y;
        }

        /// <summary>
        /// Routes through the typed overload, so the NaN rule above applies to object equality too.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            SnmpValue other = obj as SnmpValue;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }

        [Serializable]
        [DebuggerTypeProxy(typeof(StringDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class String : SnmpValue
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            internal String(string item)
            {
                this.item = item;
            }

            public string Item
            {
                get { return item; }
            }
        }

        [Serializable]
        [DebuggerTypeProxy(typeof(FloatDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Float : SnmpValue
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly double item;

            internal Float(double item)
            {
                this.item = item;
            }

            public double Item
            {
                get { return item; }
            }
        }

        /// <summary>
        /// Debugger proxy that shows the payload as Item, since the backing field is hidden from
        /// the debugger.
        /// </summary>
        internal class StringDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal String _obj;

            public StringDebugView(String obj)
            {
                _obj = obj;
            }

            public string Item
            {
                get { return _obj.item; }
            }
        }

        internal class FloatDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Float _obj;

            public FloatDebugView(Float obj)
            {
                _obj = obj;
            }

            public double Item
            {
                get { return _obj.item; }
            }
        }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Op : IEquatable<Op>, IStructuralEquatable, IComparable<Op>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case number from 0 to 8. It alone decides equality, ordering and hashing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int tag;

        /// <summary>
        /// One shared instance per case. The Is* properties test Tag rather than reference, so any
        /// Op built internally with the same tag also matches.
        /// </summary>
        internal static readonly Op greaterThan = new Op(0);
        internal static readonly Op lessThan = new Op(1);
        internal static readonly Op equal = new Op(2);
        internal static readonly Op notEqual = new Op(3);
        internal static readonly Op greatThanOrEqual = new Op(4);
        internal static readonly Op lessThanOrEqual = new Op(5);
        internal static readonly Op starts = new Op(6);
        internal static readonly Op ends = new Op(7);
        internal static readonly Op contains = new Op(8);

        internal Op(int tag)
        {
            this.tag = tag;
        }

        public static Op Contains
        {
            get { return contains; }
        }

        public bool IsContains
        {
            get { return Tag == 8; }
        }

        public static Op Ends
        {
            get { return ends; }
        }

        public bool IsEnds
        {
            get { return Tag == 7; }
        }

        public static Op Starts
        {
            get { return starts; }
        }

        public bool IsStarts
        {
            get { return Tag == 6; }
        }

        public static Op LessThanOrEqual
        {
            get { return lessThanOrEqual; }
        }

        public bool IsLessThanOrEqual
        {
            get { return Tag == 5; }
        }

        public static Op GreatThanOrEqual
        {
            get { return greatThanOrEqual; }
        }

        public bool IsGreatThanOrEqual
        {
            get { return Tag == 4; }
        }

        public static Op NotEqual
        {
            get { return notEqual; }
        }

        public bool IsNotEqual
        {
            get { return Tag == 3; }
        }

        public static Op Equal
        {
            get { return equal; }
        }

        public bool IsEqual
        {
            get { return Tag == 2; }
        }

        public static Op LessThan
        {
            get { return lessThan; }
        }

        public bool IsLessThan
        {
            get { return Tag == 1; }
        }

        public static Op GreaterThan
        {
            get { return greaterThan; }
        }

        public bool IsGreaterThan
        {
            get { return Tag == 0; }
        }

        public int Tag
        {
            get { return tag; }
        }

        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<Op, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Ordering follows the tag numbers, so GreaterThan (0) comes first and Contains (8) last.
        /// For example, Equal against Starts gives 2 - 6 = -4.
        /// </summary>
        public int CompareTo(Op obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return tag - obj.tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((Op)obj);
        }

        /// <summary>
        /// The supplied comparer is ignored. Ordering is the plain tag difference.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((Op)obj);
        }

        /// <summary>
        /// The hash is the tag itself, so only nine hash values occur among the defined cases.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return Tag;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equality is by tag, not reference. The comparer argument is not used.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            Op other = obj as Op;
            if (other != null)
            {
                return tag == other.tag;
            }
            return false;
        }

        public bool Equals(Op obj)
        {
            if (obj != null)
            {
                return tag == obj.tag;
            }
            return false;
        }

        public sealed override bool Equals(object obj)
        {
            Op other = obj as Op;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
