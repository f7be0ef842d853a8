/*
 * Checks SNMP readings against rule expressions and wraps rule outcomes in a two-case result type.
 * parse turns an expression string into an optional pair of an operator and a base value. It does
 * this by running the parser tables with TokenizeFunction, which pulls each token from Lexer
 * starting in state 0. test applies that operator and base value to a reading, through SnmpValue's
 * generic comparison and equality or, for the text operators, by string matching; testUInt and
 * testULong wrap integer readings as Float first. EvaluationResult records, per Rule, either a
 * boolean outcome or an error message, with ordering, equality and hashing defined case by case.
 */
namespace Snmp
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Text.Lexing;

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Evaluation
    {
        /// <summary>
        /// <para>Determines whether a snmp object's value passes a test</para>
        /// </summary>
        /// <param name="opAndBaseValue_0">The first argument</param>
        /// <param name="opAndBaseValue_1">The second argument, must not be null</param>
        /// <param name="value">The value under consideration, must not be null</param>
        [CompilationArgumentCounts(new int[]
        {
            2,
            1
        })]
        public static bool test(Op opAndBaseValue_0, SnmpValue opAndBaseValue_1, SnmpValue value)
        {
            // Op.Tag selects the operator: 0 greater than, 1 less than, 2 equal, 3 not equal, 4
            // greater or equal, 5 less or equal, 6 starts with, 7 ends with, 8 contains. The
            // reading is always the left operand, so with tag 0, base Float 10 and reading Float
            // 12 the test is 12 > 10, which is true.
            switch (opAndBaseValue_0.Tag)
            {
                case 0:
                // Any tag outside 0 to 8 also lands here and is tested as greater-than.
                default:
                    {
                        // Uses SnmpValue's F# generic comparison, so the ordering is whatever that
                        // type defines.
                        return LanguagePrimitives.HashCompare.GenericGreaterThanIntrinsic<SnmpValue>(value, opAndBaseValue_1);
                    }
                case 1:
                    {
                        // Less-than, with the reading on the left: reading 3 against base 5 is
                        // true.
                        return LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<SnmpValue>(value, opAndBaseValue_1);
                    }
                case 2:
                    {
                        // Equality is SnmpValue's structural Equals, given the F# generic equality
                        // comparer for any nested fields.
                        IEqualityComparer comp = LanguagePrimitives.GenericEqualityComparer;
                        return value.Equals(opAndBaseValue_1, comp);
                    }
                case 3:
                    {
                        IEqualityComparer comp = LanguagePrimitives.GenericEqualityComparer;
                        // This is the exact negation of case 2, so for any pair exactly one of
                        // equal and not-equal holds.
                        return !value.Equals(opAndBaseValue_1, comp);
                    }
                case 4:
                    {
                        // Greater-or-equal includes the equal case: reading 10 against base 10 is
                        // true here but false under tag 0.
                        return LanguagePrimitives.HashCompare.GenericGreaterOrEqualIntrinsic<SnmpValue>(value, opAndBaseValue_1);
                    }
                case 5:
                    {
                        // Less-or-equal, the mirror of tag 4: reading 10 against base 10 is true.
                        return LanguagePrimitives.HashCompare.GenericLessOrEqualIntrinsic<SnmpValue>(value, opAndBaseValue_1);
                    }
                case 6:
                    {
                        // The text operators (6, 7, 8) reduce both sides to strings and then
                        // match. A Float is rendered with double.ToString(), which follows the
                        // current culture, so 2.5 can come out as "2,5". A whole-number double
                        // prints without a decimal part: base Float 12.0 becomes "12".
                        SnmpValue baseValue = opAndBaseValue_1;
                        SnmpValue actual = value;
                        // Four pairings are handled: Float or String base against Float or String
                        // reading.
                        if (baseValue is SnmpValue.Float)
                        {
                            SnmpValue.Float baseFloat = (SnmpValue.Float)baseValue;
                            if (actual is SnmpValue.Float)
                            {
                                SnmpValue.Float actualFloat = (SnmpValue.Float)actual;
                                double reading = actualFloat.item;
                                double baseNumber = baseFloat.item;
                                // Both sides are Float: reading 12.5 against base 12 gives
                                // "12.5".StartsWith("12"), which is true.
                                return reading.ToString().StartsWith(baseNumber.ToString());
                            }
                            else
                            {
                                // A reading that is not a Float is cast to String; with a null
                                // reading the type check fails, the cast lets null through, and
                                // reading its item throws.
                                SnmpValue.String actualString = (SnmpValue.String)actual;
                                string reading = actualString.item;
                                double baseNumber = baseFloat.item;
                                // A String reading against a Float base: reading "120" against
                                // base 12.0 compares "120".StartsWith("12"), which is true.
                                return reading.StartsWith(baseNumber.ToString());
                            }
                        }
                        else
                        {
                            // A base that is not a Float is handled as a String; any other case
                            // makes this cast throw InvalidCastException.
                            SnmpValue.String baseString = (SnmpValue.String)baseValue;
                            if (actual is SnmpValue.String)
                            {
                                SnmpValue.String actualString = (SnmpValue.String)actual;
                                string reading = actualString.item;
                                string baseText = baseString.item;
                                // StartsWith and EndsWith with a single string argument compare
                                // using the current culture, while Contains in case 8 compares
                                // ordinally.
                                return reading.StartsWith(baseText);
                            }
                            else
                            {
                                // A reading that is not a String is taken as a Float; reading 100
                                // against base "1" compares "100".StartsWith("1"), which is true.
                                SnmpValue.Float actualFloat = (SnmpValue.Float)actual;
                                double reading = actualFloat.item;
                                string baseText = baseString.item;
                                return reading.ToString().StartsWith(baseText);
                            }
                        }
                    }
                case 7:
                    {
                        // The same four Float and String pairings as the starts-with case, but
                        // matching the end of the rendered reading.
                        SnmpValue baseValue = opAndBaseValue_1;
                        SnmpValue actual = value;
                        if (baseValue is SnmpValue.Float)
                        {
                            SnmpValue.Float baseFloat = (SnmpValue.Float)baseValue;
                            if (actual is SnmpValue.Float)
                            {
                                SnmpValue.Float actualFloat = (SnmpValue.Float)actual;
                                double reading = actualFloat.item;
                                double baseNumber = baseFloat.item;
                                // Reading 3.5 against base 5 gives "3.5".EndsWith("5"), which is
                                // true, because only the text is compared.
                                return reading.ToString().EndsWith(baseNumber.ToString());
                            }
                            else
                            {
                                SnmpValue.String actualString = (SnmpValue.String)actual;
                                string reading = actualString.item;
                                double baseNumber = baseFloat.item;
                                // Reading "port12" against base Float 12 gives
                                // "port12".EndsWith("12"), which is true.
                                return reading.EndsWith(baseNumber.ToString());
                            }
                        }
                        else
                        {
                            SnmpValue.String baseString = (SnmpValue.String)baseValue;
                            if (actual is SnmpValue.String)
                            {
                                SnmpValue.String actualString = (SnmpValue.String)actual;
                                string reading = actualString.item;
                                string baseText = baseString.item;
                                // Both sides are Strings: reading "eth0" against base "0" is true.
                                return reading.EndsWith(baseText);
                            }
                            else
                            {
                                SnmpValue.Float actualFloat = (SnmpValue.Float)actual;
                                double reading = actualFloat.item;
                                string baseText = baseString.item;
                                // Reading Float 250 against base "50" compares
                                // "250".EndsWith("50"), which is true.
                                return reading.ToString().EndsWith(baseText);
                            }
                        }
                    }
                case 8:
                    {
                        // The same four pairings again, this time testing whether the base text
                        // appears anywhere in the reading.
                        SnmpValue baseValue = opAndBaseValue_1;
                        SnmpValue actual = value;
                        if (baseValue is SnmpValue.Float)
                        {
                            SnmpValue.Float baseFloat = (SnmpValue.Float)baseValue;
                            if (actual is SnmpValue.Float)
                            {
                                SnmpValue.Float actualFloat = (SnmpValue.Float)actual;
                                double reading = actualFloat.item;
                                double baseNumber = baseFloat.item;
                                // Reading 3.14159 against base 14 is true where the culture uses a
                                // period, because "3.14159" contains "14".
                                return reading.ToString().Contains(baseNumber.ToString());
                            }
                            else
                            {
                                SnmpValue.String actualString = (SnmpValue.String)actual;
                                string reading = actualString.item;
                                double baseNumber = baseFloat.item;
                                // A String reading is searched for the rendered base number:
                                // "v1.2" against base Float 1.2 is true in a period culture.
                                return reading.Contains(baseNumber.ToString());
                            }
                        }
                        else
                        {
                            SnmpValue.String baseString = (SnmpValue.String)baseValue;
                            if (actual is SnmpValue.String)
                            {
                                SnmpValue.String actualString = (SnmpValue.String)actual;
                                string reading = actualString.item;
                                string baseText = baseString.item;
                                // Contains is ordinal and case-sensitive: "Up" does not contain
                                // "up".
                                return reading.Contains(baseText);
                            }
                            else
                            {
                                SnmpValue.Float actualFloat = (SnmpValue.Float)actual;
                                double reading = actualFloat.item;
                                string baseText = baseString.item;
                                // Reading Float 1024 against base "02" is true.
                                return reading.ToString().Contains(baseText);
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// <para>A convenience function to wrap a uint value as a SnmpValue and call test</para>
        /// </summary>
        /// <param name="opAndBaseValue_0">The first argument</param>
        /// <param name="opAndBaseValue_1">The second argument, must not be null</param>
        /// <param name="value">The value under consideration</param>
        [CompilationArgumentCounts(new int[]
        {
            2,
            1
        })]
        public static bool testUInt(Op opAndBaseValue_0, SnmpValue opAndBaseValue_1, uint value)
        {
            // Every uint converts to double exactly, so the wrapped reading compares with no loss.
            return test(opAndBaseValue_0, opAndBaseValue_1, SnmpValue.NewFloat(value));
        }

        /// <summary>
        /// <para>A convenience function to wrap a ulong value as a SnmpValue and call test</para>
        /// </summary>
        /// <param name="opAndBaseValue_0">The first argument</param>
        /// <param name="opAndBaseValue_1">The second argument, must not be null</param>
        /// <param name="value">The value under consideration</param>
        [CompilationArgumentCounts(new int[]
        {
            2,
            1
        })]
        public static bool testULong(Op opAndBaseValue_0, SnmpValue opAndBaseValue_1, ulong value)
        {
            // A ulong above 2^53 is rounded to the nearest double before testing: 9007199254740993
            // becomes 9007199254740992, so equality and the text operators see the rounded value.
            return test(opAndBaseValue_0, opAndBaseValue_1, SnmpValue.NewFloat(value));
        }

        /// <summary>
        /// <para>Parse a valid expression</para>
        /// </summary>
        /// <param name="expr">The expression to be parsed</param>
        public static FSharpOption<Tuple<Op, SnmpValue>> parse(string expr)
        {
            try
            {
                // The buffer holds the whole expression; the parser pulls tokens from it on demand
                // through TokenizeFunction.
                LexBuffer<char> lexbuf = LexBuffer<char>.FromString(expr);
                // Interpret runs the parser tables from start state 0 and returns an untyped
                // object, which is unboxed to the operator and base pair and wrapped in Some.
                return FSharpOption<Tuple<Op, SnmpValue>>.Some(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Tuple<Op, SnmpValue>>(Parser.tables().Interpret<char>(new TokenizeFunction(), lexbuf, 0)));
            }
            catch (Exception)
            {
                // A failure while lexing, parsing or converting a number lands here; null is how
                // F# represents None, so callers get None instead of an exception.
                return null;
            }
        }

        /// <summary>
        /// Represents the result of applying an operator to a base value and some value of an appropriate type
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class EvaluationResult : IEquatable<EvaluationResult>, IStructuralEquatable, IComparable<EvaluationResult>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The constructor is internal, so code outside the assembly builds values through
            /// NewEvaluatedOK and NewEvaluatedError; Tag is 1 for EvaluatedError and 0 otherwise.
            /// </summary>
            [DebuggerNonUserCode]
            internal EvaluationResult() { }

            /// <summary>
            /// Builds the error case, pairing the Rule that was evaluated with a message.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static EvaluationResult NewEvaluatedError(Rule item1, string item2) { return new EvaluationResult.EvaluatedError(item1, item2); }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsEvaluatedError { get { return this is EvaluationResult.EvaluatedError; } }

            /// <summary>
            /// Builds the success case, pairing the Rule with whether its test passed.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static EvaluationResult NewEvaluatedOK(Rule item1, bool item2) { return new EvaluationResult.EvaluatedOK(item1, item2); }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsEvaluatedOK { get { return this is EvaluationResult.EvaluatedOK; } }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag { get { return (this is EvaluatedError) ? 1 : 0; } }

            /// <summary>
            /// The debugger shows the value in F#'s %A structured format.
            /// </summary>
            [DebuggerNonUserCode]
            internal object __DebugDisplay() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EvaluationResult, string>>(new PrintfFormat<FSharpFunc<EvaluationResult, string>, Unit, string, string>("%+0.8A")).Invoke(this); }

            /// <summary>
            /// Orders results by case first, then by Rule, then by the second field.
            /// </summary>
            public int CompareTo(EvaluationResult obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Different cases are decided by tag alone, so every EvaluatedOK sorts
                        // before every EvaluatedError: 0 - 1 gives -1.
                        int thisTag = (this is EvaluatedError) ? 1 : 0;
                        int otherTag = (obj is EvaluatedError) ? 1 : 0;
                        if (thisTag == otherTag)
                        {
                            if (this is EvaluatedOK)
                            {
                                var self = (EvaluatedOK)this;
                                var other = (EvaluatedOK)obj;
                                IComparer comp = LanguagePrimitives.GenericComparer;
                                // Within a case the Rule decides first, compared with F#'s generic
                                // comparer; only equal Rules fall through to the second field.
                                int comparison = self.item1.CompareTo(other.item1, comp);
                                if (comparison < 0) return comparison;
                                if (comparison > 0) return comparison;
                                // Booleans compare with false before true, so a failed test sorts
                                // ahead of a passed one for the same Rule.
                                return self.item2.CompareTo(other.item2);
                            }
                            else
                            {
                                var self = (EvaluatedError)this;
                                var other = (EvaluatedError)obj;
                                IComparer comp = LanguagePrimitives.GenericComparer;
                                int comparison = self.item1.CompareTo(other.item1, comp);
                                if (comparison < 0) return comparison;
                                if (comparison > 0) return comparison;
                                // Messages compare ordinally by character code, independent of
                                // culture: "B" (66) sorts before "a" (97).
                                return string.CompareOrdinal(self.item2, other.item2);
                            }
                        }
                        else
                        {
                            return thisTag - otherTag;
                        }
                    }
                    else
                    {
                        // A null argument sorts before any value, so a non-null result compares
                        // greater.
                        return 1;
                    }
                }
                else
                {
                    if (obj == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }

            /// <summary>
            /// An argument that is not an EvaluationResult makes the cast throw
            /// InvalidCastException; a null argument reaches the typed overload and yields 1.
            /// </summary>
            public int CompareTo(object obj) { return CompareTo((EvaluationResult)obj); }

            /// <summary>
            /// Gives the same ordering as the typed CompareTo, but passes the caller's comparer on
            /// to the Rule comparison, so structural comparison carries through nested values.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                EvaluationResult that = (EvaluationResult)obj;
                if (this != null)
                {
                    if (that != null)
                    {
                        int thisTag = (this is EvaluatedError) ? 1 : 0;
                        int otherTag = (that is EvaluatedError) ? 1 : 0;
                        if (thisTag == otherTag)
                        {
                            if (this is EvaluatedOK)
                            {
                                var self = (EvaluatedOK)this;
                                var other = (EvaluatedOK)that;
                                int comparison = self.item1.CompareTo(other.item1, comp);
                                if (comparison < 0) return comparison;
                                if (comparison > 0) return comparison;
                                return self.item2.CompareTo(other.item2);
                            }
                            else
                            {
                                var self = (EvaluatedError)this;
                                var other = (EvaluatedError)that;
                                int comparison = self.item1.CompareTo(other.item1, comp);
                                if (comparison < 0) return comparison;
                                if (comparison > 0) return comparison;
                                return string.CompareOrdinal(self.item2, other.item2);
                            }
                        }
                        else
                        {
                            return thisTag - otherTag;
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if (that == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }

            /// <summary>
            /// Seeds the hash with the tag, 0 or 1, so the two cases tend to differ. It then mixes
            /// in the second field and after it the Rule, each through the same step.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    if (this is EvaluatedOK)
                    {
                        var self = (EvaluatedOK)this;
                        hash = 0;
                        // Each step adds a constant, the field's hash and the running hash shifted
                        // left 6 and right 2; unchecked lets the sum wrap. For EvaluatedOK with
                        // true: -1640531527 + (1 + (0 + 0)) gives -1640531526 before the Rule is
                        // mixed in.
                        hash = unchecked(-1640531527 + ((self.item2 ? 1 : 0) + ((hash << 6) + (hash >> 2))));
                        hash = unchecked(-1640531527 + (self.item1.GetHashCode(comp) + ((hash << 6) + (hash >> 2))));
                        return hash;
                    }
                    else
                    {
                        var self = (EvaluatedError)this;
                        hash = 1;
                        // A null message contributes 0 instead of throwing.
                        hash = unchecked(-1640531527 + (((self.item2 != null) ? self.item2.GetHashCode() : 0) + ((hash << 6) + (hash >> 2))));
                        hash = unchecked(-1640531527 + (self.item1.GetHashCode(comp) + ((hash << 6) + (hash >> 2))));
                        return hash;
                    }
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Uses the F# generic equality comparer so that it agrees with the comparer-taking
            /// overload used by F# collections.
            /// </summary>
            public sealed override int GetHashCode() { return GetHashCode(LanguagePrimitives.GenericEqualityComparer); }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    // An object of another type yields null from the as-cast and so compares
                    // unequal.
                    EvaluationResult that = obj as EvaluationResult;
                    if (that != null)
                    {
                        int thisTag = (this is EvaluatedError) ? 1 : 0;
                        int otherTag = (that is EvaluatedError) ? 1 : 0;
                        if (thisTag == otherTag)
                        {
                            if (this is EvaluatedOK)
                            {
                                var self = (EvaluatedOK)this;
                                var other = (EvaluatedOK)that;
                                if (self.item1.Equals(other.item1, comp))
                                {
                                    // Equal only when the Rule matches and both test outcomes
                                    // agree.
                                    return self.item2 == other.item2;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                var self = (EvaluatedError)this;
                                var other = (EvaluatedError)that;
                                if (self.item1.Equals(other.item1, comp))
                                {
                                    // The static string.Equals accepts nulls, so two null messages
                                    // count as equal.
                                    return string.Equals(self.item2, other.item2);
                                }
                                else
                                {
                                    return false;
                                }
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
                    return obj == null;
                }
            }

            /// <summary>
            /// Matches the comparer-taking Equals, except that Rule is compared with its own Equals
            /// rather than with a supplied comparer.
            /// </summary>
            public bool Equals(EvaluationResult obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int thisTag = (this is EvaluatedError) ? 1 : 0;
                        int otherTag = (obj is EvaluatedError) ? 1 : 0;
                        if (thisTag == otherTag)
                        {
                            if (this is EvaluatedOK)
                            {
                                var self = (EvaluatedOK)this;
                                var other = (EvaluatedOK)obj;
                                if (self.item1.Equals(other.item1))
                                {
                                    return self.item2 == other.item2;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                var self = (EvaluatedError)this;
                                var other = (EvaluatedError)obj;
                                if (self.item1.Equals(other.item1))
                                {
                                    return string.Equals(self.item2, other.item2);
                                }
                                else
                                {
                                    return false;
                                }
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
                    return obj == null;
                }
            }

            /// <summary>
            /// Delegates to the typed Equals; any object that is not an EvaluationResult, including
            /// null, gives false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                EvaluationResult that = obj as EvaluationResult;
                if (that != null)
                {
                    return Equals(that);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// On EvaluatedOK writes the test outcome into success and returns true. On an error it
            /// leaves success unchanged and returns false, so the return value, not success, tells
            /// which case was found.
            /// </summary>
            public bool TryGetOK(ref bool success)
            {
                if (this is EvaluationResult.EvaluatedOK)
                {
                    success = ((EvaluationResult.EvaluatedOK)this).item2;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// On EvaluatedError writes the message into failure and returns true; otherwise
            /// failure keeps its incoming value and the method returns false.
            /// </summary>
            public bool TryGetFailure(ref string failure)
            {
                if (this is EvaluationResult.EvaluatedError)
                {
                    failure = ((EvaluationResult.EvaluatedError)this).item2;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// The success case, tag 0: item1 is the Rule that was evaluated and item2 is whether
            /// its test passed.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(EvaluationResult.EvaluatedOKDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class EvaluatedOK : EvaluationResult
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Rule item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly bool item2;
                [DebuggerNonUserCode]
                internal EvaluatedOK(Rule item1, bool item2)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public Rule Item1 { get { return item1; } }

                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                [DebuggerNonUserCode]
                public bool Item2 { get { return item2; } }
            }

            /// <summary>
            /// The error case, tag 1: item1 is the Rule and item2 is the message, which may be
            /// null.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(EvaluationResult.EvaluatedErrorDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class EvaluatedError : EvaluationResult
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Rule item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item2;
                [DebuggerNonUserCode]
                internal EvaluatedError(Rule item1, string item2)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public Rule Item1 { get { return item1; } }

                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                [DebuggerNonUserCode]
                public string Item2 { get { return item2; } }
            }

            /// <summary>
            /// The debugger shows this proxy for EvaluatedOK, listing Item1 and Item2 because the
            /// fields themselves are hidden from the debugger.
            /// </summary>
            internal class EvaluatedOKDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal EvaluationResult.EvaluatedOK _obj;
                [DebuggerNonUserCode]
                public EvaluatedOKDebugView(EvaluationResult.EvaluatedOK obj)
                {
                    _obj = obj;
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public Rule Item1 { get { return _obj.item1; } }
                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                [DebuggerNonUserCode]
                public bool Item2 { get { return _obj.item2; } }
            }

            /// <summary>
            /// The debugger proxy for EvaluatedError, listing the Rule and message as Item1 and
            /// Item2.
            /// </summary>
            internal class EvaluatedErrorDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal EvaluationResult.EvaluatedError _obj;
                [DebuggerNonUserCode]
                public EvaluatedErrorDebugView(EvaluationResult.EvaluatedError obj)
                {
                    _obj = obj;
                }
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public Rule Item1 { get { return _obj.item1; } }
                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                [DebuggerNonUserCode]
                public string Item2 { get { return _obj.item2; } }
            }
        }

        /// <summary>
        /// Adapts the lexer to the function type the parser's Interpret expects, so each parser
        /// request for a token lexes the next one from the shared buffer.
        /// </summary>
        [Serializable]
        internal class TokenizeFunction : FSharpFunc<LexBuffer<char>, Parser.token>
        {
            internal TokenizeFunction() { }
            public override Parser.token Invoke(LexBuffer<char> lexbuf)
            {
                // Always starts in state 0, so tokens carry no lexer state from one call to the
                // next.
                return Lexer._fslex_tokenize(0, lexbuf);
            }
        }
    }
}
