// Stand-in replacement of the fsyacc runtime (namespace Microsoft.FSharp.Text.Parsing), which no
// package registry serves. Written from its callers (src/Parser.cs and src/Evaluation.cs), not from
// the original runtime; only what they use is here.
//
// Table format of Tables<TTok> (this replacement's own):
// - actionRows[s] is the row of LR state s: { default, tag1, action1, tag2, action2, ... }. The
//   action for the lookahead token whose tag is listed is the one beside it, else the default.
//   A row holding only the default acts without reading a token. An action is 0x4000 | t (shift
//   and go to state t), 0x8000 | p (reduce by production p), 0xC000 (accept: the value on top of
//   the stack is the result) or 0 (syntax error).
// - gotoRows[n] lists for nonterminal n the pairs { from1, to1, from2, to2, ... }: after reducing
//   to n with state from on top of the stack, go to state to.
// - productionSymbols[p] is the nonterminal of production p and productionLengths[p] the number of
//   symbols on its right-hand side.
// - reductions[p] computes the value of production p from the values of its right-hand side,
//   which it reads through IParseState.GetInput(1..length). A shifted token's value is
//   dataOfToken(token); tagOfToken(token) is the tag the action rows list.
namespace Microsoft.FSharp.Text.Parsing
{
    using System;
    using System.Collections.Generic;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Text.Lexing;

    public interface IParseState
    {
        /// <summary>The value of the index-th symbol (from 1) of the right-hand side being reduced.</summary>
        object GetInput(int index);
    }

    public class Tables<TTok>
    {
        private const int Shift = 0x4000;
        private const int Reduce = 0x8000;
        private const int Accept = 0xC000;
        private readonly ushort[][] actionRows;
        private readonly ushort[][] gotoRows;
        private readonly ushort[] productionSymbols;
        private readonly ushort[] productionLengths;
        private readonly FSharpFunc<IParseState, object>[] reductions;
        private readonly FSharpFunc<TTok, int> tagOfToken;
        private readonly FSharpFunc<TTok, object> dataOfToken;

        public Tables(ushort[][] actionRows, ushort[][] gotoRows, ushort[] productionSymbols, ushort[] productionLengths,
            FSharpFunc<IParseState, object>[] reductions, FSharpFunc<TTok, int> tagOfToken, FSharpFunc<TTok, object> dataOfToken)
        {
            this.actionRows = actionRows;
            this.gotoRows = gotoRows;
            this.productionSymbols = productionSymbols;
            this.productionLengths = productionLengths;
            this.reductions = reductions;
            this.tagOfToken = tagOfToken;
            this.dataOfToken = dataOfToken;
        }

        /// <summary>
        /// Parses from startState, pulling tokens from lexer as the actions need them, and returns
        /// the accepted value. Throws on a syntax error.
        /// </summary>
        public object Interpret<TChar>(FSharpFunc<LexBuffer<TChar>, TTok> lexer, LexBuffer<TChar> lexbuf, int startState)
        {
            List<int> states = new List<int> { startState };
            ParseState values = new ParseState();
            values.Values.Add(null);
            TTok token = default(TTok);
            int tag = -1;
            while (true)
            {
                int state = states[states.Count - 1];
                ushort[] row = actionRows[state];
                int action = row[0];
                if (row.Length > 1)
                {
                    if (tag < 0)
                    {
                        token = lexer.Invoke(lexbuf);
                        tag = tagOfToken.Invoke(token);
                    }
                    for (int i = 1; i < row.Length; i += 2)
                    {
                        if (row[i] == tag)
                        {
                            action = row[i + 1];
                            break;
                        }
                    }
                }
                switch (action & Accept)
                {
                    case Shift:
                        states.Add(action & 0x3FFF);
                        values.Values.Add(dataOfToken.Invoke(token));
                        tag = -1;
                        break;
                    case Reduce:
                        {
                            int production = action & 0x3FFF;
                            int length = productionLengths[production];
                            values.First = values.Values.Count - length;
                            object value = reductions[production].Invoke(values);
                            states.RemoveRange(states.Count - length, length);
                            values.Values.RemoveRange(values.First, length);
                            states.Add(Goto(productionSymbols[production], states[states.Count - 1]));
                            values.Values.Add(value);
                            break;
                        }
                    case Accept:
                        return values.Values[values.Values.Count - 1];
                    default:
                        throw new Exception("syntax error in state " + state + " at token tag " + tag);
                }
            }
        }

        private int Goto(int nonterminal, int state)
        {
            ushort[] row = gotoRows[nonterminal];
            for (int i = 0; i < row.Length; i += 2)
            {
                if (row[i] == state)
                {
                    return row[i + 1];
                }
            }
            throw new Exception("no goto for nonterminal " + nonterminal + " from state " + state);
        }

        private sealed class ParseState : IParseState
        {
            internal readonly List<object> Values = new List<object>();
            internal int First;

            public object GetInput(int index)
            {
                return Values[First + index - 1];
            }
        }
    }
}
