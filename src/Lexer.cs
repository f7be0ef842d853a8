/*
 * Turns expression text into Parser tokens by running lexer tables held in Startup.Lexer and
 * mapping each matched rule index to a token. Evaluation.parse drives it through TokenizeFunction,
 * one token per call, starting in state 0. Number rules produce FLOAT tokens parsed with the
 * invariant culture, the text rule produces STRING with the matched characters, and an unexpected
 * index throws.
 */
namespace Snmp
{
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Text.Lexing;
    using Requests;

    /// <summary>
    /// <para>Splits an expression into tokens</para>
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Lexer
    {
        /// <summary>
        /// <para>Return the matched string</para>
        /// </summary>
        /// <param name="lexbuf">The lex buffer</param>
        public static string lexeme(LexBuffer<char> lexbuf)
        {
            // Returns the characters of the most recent match, so it only means something after a
            // token has been read.
            return LexBuffer<char>.LexemeString(lexbuf);
        }

        /// <summary>
        /// The tables live in Startup.Lexer and are only exposed here, so the case numbers in
        /// _fslex_tokenize depend on the action numbering built there.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static ushort[][] trans { get { return Startup.Lexer.trans; } }

        [CompilationMapping(SourceConstructFlags.Value)]
        public static ushort[] actions { get { return Startup.Lexer.actions; } }

        [CompilationMapping(SourceConstructFlags.Value)]
        public static UnicodeTables _fslex_tables { get { return Startup.Lexer.tables; } }

        public static a _fslex_dummy<a>()
        {
            while (true)
            {
            }
        }

        /// <summary>
        /// <para>Lex a token</para>
        /// </summary>
        /// <param name="lexbuf">The lex buffer</param>
        public static Parser.token tokenize(LexBuffer<char> lexbuf)
        {
            // Starts each token in state 0, the same entry state TokenizeFunction uses.
            return _fslex_tokenize(0, lexbuf);
        }

        /// <summary>
        /// <para>Lex a token</para>
        /// </summary>
        /// <param name="_fslex_state">The state to start in</param>
        /// <param name="lexbuf">The lex buffer</param>
        [CompilationArgumentCounts(new int[]
        {
            1,
            1
        })]
        public static Parser.token _fslex_tokenize(int _fslex_state, LexBuffer<char> lexbuf)
        {
            // Interpret advances lexbuf past the matched text and returns the index of the rule
            // that matched. Indices 0 to 9 map to fixed operator and parenthesis tokens.
            switch (_fslex_tables.Interpret(_fslex_state, lexbuf))
            {
                case 0:
                    {
                        return Parser.token.LP;
                    }
                case 1:
                    {
                        return Parser.token.RP;
                    }
                case 2:
                    {
                        return Parser.token.LT;
                    }
                case 3:
                    {
                        return Parser.token.GT;
                    }
                case 4:
                    {
                        return Parser.token.EQ;
                    }
                case 5:
                    {
                        return Parser.token.GTEQ;
                    }
                case 6:
                    {
                        return Parser.token.LTEQ;
                    }
                case 7:
                    {
                        return Parser.token.CONTAINS;
                    }
                case 8:
                    {
                        return Parser.token.STARTS;
                    }
                case 9:
                    {
                        return Parser.token.ENDS;
                    }
                case 10:
                    {
                        // Rules write numbers with a decimal point whatever the current culture; a
                        // failure throws, and parse turns that into None.
                        double n = double.Parse(LexBuffer<char>.LexemeString(lexbuf), CultureInfo.InvariantCulture);
                        return Parser.token.NewFLOAT(n);
                    }
                case 11:
                    {
                        // A second rule index also yields FLOAT, parsed in the same invariant way.
                        double n = double.Parse(LexBuffer<char>.LexemeString(lexbuf), CultureInfo.InvariantCulture);
                        return Parser.token.NewFLOAT(n);
                    }
                case 12:
                    {
                        // The token keeps the matched text exactly as LexemeString returns it.
                        string s = LexBuffer<char>.LexemeString(lexbuf);
                        return Parser.token.NewSTRING(s);
                    }
                case 13:
                    {
                        // Ends the token stream so the parser can finish the expression.
                        return Parser.token.EOF;
                    }
                default:
                    {
                        // An index with no case throws; when reached through Evaluation.parse this
                        // becomes None.
                        throw new Exception("tokenize");
                    }
            }
        }
    }
}
