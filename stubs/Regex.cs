// Replacement for the Regex add-on library of the BASIC compiler: a regular expression and the text
// of its match, handed on to System.Text.RegularExpressions.
using RE = System.Text.RegularExpressions;

namespace Regex
{
    public class Regex
    {
        readonly RE.Regex regex;

        public Regex(string pattern, bool ignoreCase, bool multiline)
        {
            RE.RegexOptions options = RE.RegexOptions.None;
            if (ignoreCase) options |= RE.RegexOptions.IgnoreCase;
            if (multiline) options |= RE.RegexOptions.Multiline;
            regex = new RE.Regex(pattern, options);
        }

        public RE.Match Match(string text)
        {
            return regex.Match(text);
        }
    }

    public class Match
    {
        public RE.Match Value { get; set; }

        // The matched text, "" when there is no match.
        public string String { get { return Value != null && Value.Success ? Value.Value : ""; } }
    }
}
