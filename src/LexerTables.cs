namespace Requests
{
    using Microsoft.FSharp.Text.Lexing;

    /// <summary>
    /// Startup values of the Lexer module: the DFA of its rules in the format stated in
    /// stubs/FSharpText/Lexing.cs. Rules, numbered as the cases of Lexer._fslex_tokenize: 0 "(",
    /// 1 ")", 2 "&lt;", 3 "&gt;", 4 "=", 5 "&gt;=", 6 "&lt;=", 7 "contains", 8 "starts", 9 "ends",
    /// 10 -?[0-9]+, 11 -?[0-9]+.[0-9]+, 12 a run of characters other than white space (tab, line
    /// feed, vertical tab, form feed, carriage return, space) and ( ) &lt; &gt; =, 13 end of input.
    /// Each state accepts the earliest rule that matches the text read so far, so the longest
    /// match wins and a tie goes to the earlier rule. State 0 is the start.
    /// </summary>
    internal static class Startup
    {
        internal static class Lexer
        {
            internal static readonly ushort[][] trans = new ushort[][]
            {
                new ushort[] { 1, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 40, 3, 41, 41, 4, 45, 45, 5, 48, 57, 6, 60, 60, 7, 61, 61, 8, 62, 62, 9, 99, 99, 10, 101, 101, 11, 115, 115, 12 },  // 0: start
                new ushort[] { 0xFFFF, 0xFFFF },  // 1: end of input
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF },  // 2: other text
                new ushort[] { 0xFFFF, 0xFFFF },  // 3: "("
                new ushort[] { 0xFFFF, 0xFFFF },  // 4: ")"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 48, 57, 6, 60, 62, 0xFFFF },  // 5: "-"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 46, 46, 13, 48, 57, 6, 60, 62, 0xFFFF },  // 6: digits
                new ushort[] { 0xFFFF, 0xFFFF, 61, 61, 14 },  // 7: "<"
                new ushort[] { 0xFFFF, 0xFFFF },  // 8: "="
                new ushort[] { 0xFFFF, 0xFFFF, 61, 61, 15 },  // 9: ">"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 111, 111, 16 },  // 10: "c"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 110, 110, 17 },  // 11: "e"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 116, 116, 18 },  // 12: "s"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 48, 57, 19, 60, 62, 0xFFFF },  // 13: digits "."
                new ushort[] { 0xFFFF, 0xFFFF },  // 14: "<="
                new ushort[] { 0xFFFF, 0xFFFF },  // 15: ">="
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 110, 110, 20 },  // 16: "co"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 100, 100, 21 },  // 17: "en"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 97, 97, 22 },  // 18: "st"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 48, 57, 19, 60, 62, 0xFFFF },  // 19: digits "." digits
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 116, 116, 23 },  // 20: "con"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 115, 115, 24 },  // 21: "end"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 114, 114, 25 },  // 22: "sta"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 97, 97, 26 },  // 23: "cont"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF },  // 24: "ends"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 116, 116, 27 },  // 25: "star"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 105, 105, 28 },  // 26: "conta"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 115, 115, 29 },  // 27: "start"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 110, 110, 30 },  // 28: "contai"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF },  // 29: "starts"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF, 115, 115, 31 },  // 30: "contain"
                new ushort[] { 0xFFFF, 2, 9, 13, 0xFFFF, 32, 32, 0xFFFF, 40, 41, 0xFFFF, 60, 62, 0xFFFF },  // 31: "contains"
            };

            internal static readonly ushort[] actions = new ushort[]
            {
                0xFFFF, 13, 12, 0, 1, 12, 10, 2, 4, 3, 12, 12, 12, 12, 6, 5, 12, 12, 12, 11, 12, 12, 12, 12, 9, 12, 12, 12, 12, 8, 12, 7
            };

            internal static readonly UnicodeTables tables = UnicodeTables.Create(trans, actions);
        }
    }
}
