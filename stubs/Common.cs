// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.

using System.Text;

namespace Welletec.Polynom.Common
{
    public class DbmsTypes { }
    // One item of an enum or set value: the item's text.
    public class EnumItem
    {
        public EnumItem(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString() => Value;
    }

    public static class Environment
    {
        public static string ProcessName => System.Diagnostics.Process.GetCurrentProcess().ProcessName;
    }

    public static class RtfValueTools
    {
        private static readonly HashSet<string> SkippedDestinations = new HashSet<string>
        {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "listtable", "listoverridetable", "generator", "themedata", "datastore", "latentstyles"
        };

        // Drops control words and groups, keeps the text, turns \par and \line into line breaks.
        public static string ToPlainText(string rtf)
        {
            if (string.IsNullOrEmpty(rtf) || !rtf.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal))
            {
                return rtf;
            }
            var text = new StringBuilder();
            var skipDepths = new Stack<bool>();
            var skipping = false;
            var unicodeSkip = 0;
            for (var i = 0; i < rtf.Length; i++)
            {
                var c = rtf[i];
                if (c == '{')
                {
                    skipDepths.Push(skipping);
                    continue;
                }
                if (c == '}')
                {
                    skipping = skipDepths.Count > 0 && skipDepths.Pop();
                    continue;
                }
                if (c == '\\')
                {
                    if (i + 1 >= rtf.Length)
                    {
                        break;
                    }
                    var next = rtf[i + 1];
                    if (next == '\\' || next == '{' || next == '}')
                    {
                        if (!skipping) text.Append(next);
                        i++;
                        continue;
                    }
                    if (next == '*')
                    {
                        skipping = true;
                        i++;
                        continue;
                    }
                    if (next == '\'' && i + 3 < rtf.Length)
                    {
                        if (!skipping && unicodeSkip == 0)
                        {
                            text.Append((char)Convert.ToInt32(rtf.Substring(i + 2, 2), 16));
                        }
                        unicodeSkip = Math.Max(0, unicodeSkip - 1);
                        i += 3;
                        continue;
                    }
                    var start = i + 1;
                    var end = start;
                    while (end < rtf.Length && char.IsLetter(rtf[end])) end++;
                    var word = rtf.Substring(start, end - start);
                    var numberStart = end;
                    if (end < rtf.Length && (rtf[end] == '-' || char.IsDigit(rtf[end]))) end++;
                    while (end < rtf.Length && char.IsDigit(rtf[end])) end++;
                    var number = rtf.Substring(numberStart, end - numberStart);
                    if (end < rtf.Length && rtf[end] == ' ') end++;
                    i = end - 1;
                    if (word.Length == 0)
                    {
                        i = start;
                        continue;
                    }
                    if (SkippedDestinations.Contains(word))
                    {
                        skipping = true;
                    }
                    else if (!skipping)
                    {
                        switch (word)
                        {
                            case "par":
                            case "line":
                                text.Append('\n');
                                break;
                            case "tab":
                                text.Append('\t');
                                break;
                            case "u" when int.TryParse(number, out var code):
                                text.Append((char)(code < 0 ? code + 65536 : code));
                                unicodeSkip = 1;
                                break;
                        }
                    }
                    continue;
                }
                if (c == '\r' || c == '\n')
                {
                    continue;
                }
                if (unicodeSkip > 0)
                {
                    unicodeSkip--;
                    continue;
                }
                if (!skipping)
                {
                    text.Append(c);
                }
            }
            return text.ToString().TrimEnd('\n');
        }
    }
}
