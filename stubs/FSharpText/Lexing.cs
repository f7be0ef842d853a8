// Stand-in replacement of the fslex runtime (namespace Microsoft.FSharp.Text.Lexing), which no
// package registry serves. Written from its callers (src/Lexer.cs, src/Evaluation.cs and the
// Startup.Lexer tables), not from the original runtime; only what they use is here.
//
// Table format of UnicodeTables (this replacement's own):
// - trans[s] is the row of DFA state s: { eof, default, lo1, hi1, next1, lo2, hi2, next2, ... }.
//   eof is the state reached on end of input, default the state reached on any character that no
//   triple covers, and each triple sends the characters lo..hi (inclusive) to next. Triples are
//   sorted by lo and do not overlap. 0xFFFF means no transition.
// - actions[s] is the rule index accepted in state s, or 0xFFFF when s accepts nothing.
// End of input is taken at most once, as one more symbol after the last character, so a rule can
// match it on its own (an eof entry leading to an accepting state).
namespace Microsoft.FSharp.Text.Lexing
{
    using System;

    /// <summary>
    /// The input text with the bounds of the current lexeme; the next lexeme starts where it ends.
    /// </summary>
    public class LexBuffer<TChar>
    {
        internal readonly TChar[] Buffer;
        internal int LexemeStart;
        internal int LexemeEnd;

        internal LexBuffer(TChar[] buffer)
        {
            Buffer = buffer;
        }

        public static LexBuffer<char> FromString(string s)
        {
            return new LexBuffer<char>(s.ToCharArray());
        }

        public static string LexemeString(LexBuffer<char> lexbuf)
        {
            return new string(lexbuf.Buffer, lexbuf.LexemeStart, lexbuf.LexemeEnd - lexbuf.LexemeStart);
        }
    }

    public sealed class UnicodeTables
    {
        private const ushort None = 0xFFFF;
        private readonly ushort[][] trans;
        private readonly ushort[] actions;

        private UnicodeTables(ushort[][] trans, ushort[] actions)
        {
            this.trans = trans;
            this.actions = actions;
        }

        public static UnicodeTables Create(ushort[][] trans, ushort[] actions)
        {
            return new UnicodeTables(trans, actions);
        }

        /// <summary>
        /// Runs the DFA from initialState over the input after the current lexeme as far as it
        /// goes, and takes the last accepting state it passed: the longest match, the tables
        /// deciding ties. The lexeme becomes the matched text and its rule index is returned.
        /// Throws when no rule matches.
        /// </summary>
        public int Interpret(int initialState, LexBuffer<char> lexbuf)
        {
            char[] buffer = lexbuf.Buffer;
            int start = lexbuf.LexemeEnd;
            int pos = start;
            int state = initialState;
            int action = -1;
            int end = start;
            bool atEnd = false;
            while (true)
            {
                if (actions[state] != None)
                {
                    action = actions[state];
                    end = pos;
                }
                if (atEnd)
                {
                    break;
                }
                ushort[] row = trans[state];
                int next;
                if (pos < buffer.Length)
                {
                    next = Step(row, buffer[pos]);
                    pos++;
                }
                else
                {
                    next = row[0];
                    atEnd = true;
                }
                if (next == None)
                {
                    break;
                }
                state = next;
            }
            if (action < 0)
            {
                throw new Exception("unrecognized input at position " + start);
            }
            lexbuf.LexemeStart = start;
            lexbuf.LexemeEnd = end;
            return action;
        }

        private static int Step(ushort[] row, char c)
        {
            for (int i = 2; i < row.Length && c >= row[i]; i += 3)
            {
                if (c <= row[i + 1])
                {
                    return row[i + 2];
                }
            }
            return row[1];
        }
    }
}
