namespace Snmp
{
    using System;
    using System.Diagnostics;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Text.Parsing;

    /// <summary>
    /// <para>The rule grammar (start state 0, result a boxed Tuple&lt;Op, SnmpValue&gt;):</para>
    /// <para>start: expr EOF</para>
    /// <para>expr: GT value | LT value | EQ value | LT GT value | GTEQ value | LTEQ value | STARTS value | ENDS value | CONTAINS value</para>
    /// <para>value: FLOAT | STRING | LP value RP</para>
    /// <para>The tables follow the format stated in stubs/FSharpText/Parsing.cs.</para>
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Parser
    {
        /// <summary>
        /// The tokens Lexer returns. Tags: LP 0, RP 1, LT 2, GT 3, EQ 4, GTEQ 5, LTEQ 6,
        /// CONTAINS 7, STARTS 8, ENDS 9, FLOAT 10, STRING 11, EOF 12; the action rows list them
        /// by these tags.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public class token
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int tag;

            internal static readonly token lp = new token(0);
            internal static readonly token rp = new token(1);
            internal static readonly token lt = new token(2);
            internal static readonly token gt = new token(3);
            internal static readonly token eq = new token(4);
            internal static readonly token gteq = new token(5);
            internal static readonly token lteq = new token(6);
            internal static readonly token contains = new token(7);
            internal static readonly token starts = new token(8);
            internal static readonly token ends = new token(9);
            internal static readonly token eof = new token(12);

            internal token(int tag)
            {
                this.tag = tag;
            }

            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static token LP { get { return lp; } }

            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static token RP { get { return rp; } }

            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static token LT { get { return lt; } }

            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static token GT { get { return gt; } }

            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static token EQ { get { return eq; } }

            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            public static token GTEQ { get { return gteq; } }

            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            public static token LTEQ { get { return lteq; } }

            [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
            public static token CONTAINS { get { return contains; } }

            [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
            public static token STARTS { get { return starts; } }

            [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
            public static token ENDS { get { return ends; } }

            [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
            public static token NewFLOAT(double item) { return new FLOAT(item); }

            [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
            public static token NewSTRING(string item) { return new STRING(item); }

            [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
            public static token EOF { get { return eof; } }

            public int Tag { get { return tag; } }

            [Serializable]
            public class FLOAT : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly double item;

                internal FLOAT(double item) : base(10)
                {
                    this.item = item;
                }
            }

            [Serializable]
            public class STRING : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal STRING(string item) : base(11)
                {
                    this.item = item;
                }
            }
        }

        // LR(0) states: 0 start; 1 expr; 2-9 after GT, LT, EQ, GTEQ, LTEQ, STARTS, ENDS, CONTAINS;
        // 10 start (accept); 11 expr EOF; 12 GT value; 13 FLOAT; 14 STRING; 15 LP; 16 LT value;
        // 17 LT GT; 18 EQ value; 19-23 GTEQ, LTEQ, STARTS, ENDS, CONTAINS value; 24 LP value;
        // 25 LT GT value; 26 LP value RP.
        internal static readonly ushort[][] actionRows = new ushort[][]
        {
            new ushort[] { 0, 2, 0x4003, 3, 0x4002, 4, 0x4004, 5, 0x4005, 6, 0x4006, 7, 0x4009, 8, 0x4007, 9, 0x4008 },
            new ushort[] { 0, 12, 0x400B },
            new ushort[] { 0, 0, 0x400F, 10, 0x400D, 11, 0x400E },
            new ushort[] { 0, 0, 0x400F, 3, 0x4011, 10, 0x400D, 11, 0x400E },
            new ushort[] { 0, 0, 0x400F, 10, 0x400D, 11, 0x400E },
            new ushort[] { 0, 0, 0x400F, 10, 0x400D, 11, 0x400E },
            new ushort[] { 0, 0, 0x400F, 10, 0x400D, 11, 0x400E },
            new ushort[] { 0, 0, 0x400F, 10, 0x400D, 11, 0x400E },
            new ushort[] { 0, 0, 0x400F, 10, 0x400D, 11, 0x400E },
            new ushort[] { 0, 0, 0x400F, 10, 0x400D, 11, 0x400E },
            new ushort[] { 0xC000 },
            new ushort[] { 0x8000 },
            new ushort[] { 0x8001 },
            new ushort[] { 0x800A },
            new ushort[] { 0x800B },
            new ushort[] { 0, 0, 0x400F, 10, 0x400D, 11, 0x400E },
            new ushort[] { 0x8002 },
            new ushort[] { 0, 0, 0x400F, 10, 0x400D, 11, 0x400E },
            new ushort[] { 0x8003 },
            new ushort[] { 0x8005 },
            new ushort[] { 0x8006 },
            new ushort[] { 0x8007 },
            new ushort[] { 0x8008 },
            new ushort[] { 0x8009 },
            new ushort[] { 0, 1, 0x401A },
            new ushort[] { 0x8004 },
            new ushort[] { 0x800C },
        };

        // Nonterminals: 0 start, 1 expr, 2 value.
        internal static readonly ushort[][] gotoRows = new ushort[][]
        {
            new ushort[] { 0, 10 },
            new ushort[] { 0, 1 },
            new ushort[] { 2, 12, 3, 16, 4, 18, 5, 19, 6, 20, 7, 21, 8, 22, 9, 23, 15, 24, 17, 25 },
        };

        // Productions 0 start: expr EOF; 1-9 expr: GT, LT, EQ, LT GT, GTEQ, LTEQ, STARTS, ENDS,
        // CONTAINS value; 10 value: FLOAT; 11 value: STRING; 12 value: LP value RP.
        internal static readonly ushort[] productionSymbols = new ushort[] { 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2 };
        internal static readonly ushort[] productionLengths = new ushort[] { 2, 2, 2, 2, 3, 2, 2, 2, 2, 2, 1, 1, 3 };

        public static Tables<token> tables()
        {
            FSharpFunc<IParseState, object>[] reductions = new FSharpFunc<IParseState, object>[]
            {
                new InputReduction(1),
                new ExprReduction(Op.GreaterThan, 2),
                new ExprReduction(Op.LessThan, 2),
                new ExprReduction(Op.Equal, 2),
                new ExprReduction(Op.NotEqual, 3),
                new ExprReduction(Op.GreatThanOrEqual, 2),
                new ExprReduction(Op.LessThanOrEqual, 2),
                new ExprReduction(Op.Starts, 2),
                new ExprReduction(Op.Ends, 2),
                new ExprReduction(Op.Contains, 2),
                new FloatReduction(),
                new StringReduction(),
                new InputReduction(2),
            };
            return new Tables<token>(actionRows, gotoRows, productionSymbols, productionLengths, reductions, new TagOfToken(), new DataOfToken());
        }

        /// <summary>
        /// start: expr EOF and value: LP value RP pass one input through: the expression's pair,
        /// the value inside the parentheses.
        /// </summary>
        [Serializable]
        internal class InputReduction : FSharpFunc<IParseState, object>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int index;

            internal InputReduction(int index)
            {
                this.index = index;
            }

            public override object Invoke(IParseState parseState)
            {
                return parseState.GetInput(index);
            }
        }

        /// <summary>
        /// expr: the operator its tokens stand for, paired with the value that ends them.
        /// </summary>
        [Serializable]
        internal class ExprReduction : FSharpFunc<IParseState, object>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Op op;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int valueIndex;

            internal ExprReduction(Op op, int valueIndex)
            {
                this.op = op;
                this.valueIndex = valueIndex;
            }

            public override object Invoke(IParseState parseState)
            {
                return new Tuple<Op, SnmpValue>(op, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<SnmpValue>(parseState.GetInput(valueIndex)));
            }
        }

        [Serializable]
        internal class FloatReduction : FSharpFunc<IParseState, object>
        {
            internal FloatReduction() { }
            public override object Invoke(IParseState parseState)
            {
                return SnmpValue.NewFloat(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<double>(parseState.GetInput(1)));
            }
        }

        [Serializable]
        internal class StringReduction : FSharpFunc<IParseState, object>
        {
            internal StringReduction() { }
            public override object Invoke(IParseState parseState)
            {
                return SnmpValue.NewString(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<string>(parseState.GetInput(1)));
            }
        }

        [Serializable]
        internal class TagOfToken : FSharpFunc<token, int>
        {
            internal TagOfToken() { }
            public override int Invoke(token t)
            {
                return t.Tag;
            }
        }

        /// <summary>
        /// The value a shifted token carries: the number of FLOAT, the text of STRING, null for
        /// the others.
        /// </summary>
        [Serializable]
        internal class DataOfToken : FSharpFunc<token, object>
        {
            internal DataOfToken() { }
            public override object Invoke(token t)
            {
                if (t is token.FLOAT)
                {
                    return ((token.FLOAT)t).item;
                }
                if (t is token.STRING)
                {
                    return ((token.STRING)t).item;
                }
                return null;
            }
        }
    }
}
