// Stand-in for the outside Helpers library (strings): written from its callers in src/.
using System.Text;
using System.Text.RegularExpressions;

namespace Helpers
{
    public static class StringExtentions
    {
        public static string WrapWithQuotes(this string text) => $"\"{text}\"";

        public static bool IsWrapedByQuotes(this string text)
            => text != null && text.Length >= 2 && text[0] == '"' && text[^1] == '"';

        public static string UnwrapQuotes(this string text) => text.IsWrapedByQuotes() ? text[1..^1] : text;

        public static string WrapWithSqureBrackets(string text) => $"[{text}]";

        public static bool IsWrapedBySqureBrackets(this string text)
            => text != null && text.Length >= 2 && text[0] == '[' && text[^1] == ']';

        /// <summary>
        /// Gives the name inside "[name]" and true; text that is not one bracketed name is given
        /// back as it is, with false.
        /// </summary>
        public static (string, bool) UnwrapSqureBrakets(this string text)
        {
            var trimmed = text?.Trim();
            if (trimmed.IsWrapedBySqureBrackets() && trimmed.IndexOfAny(new[] { '[', ']' }, 1, trimmed.Length - 2) < 0)
                return (trimmed[1..^1], true);
            return (text, false);
        }

        public static bool StartsWith(this string text, string value, int startIndex)
            => startIndex >= 0 && startIndex + value.Length <= text.Length
               && string.CompareOrdinal(text, startIndex, value, 0, value.Length) == 0;

        /// <summary>
        /// Makes a code identifier of a name: every character that is not a letter, a digit or '_'
        /// becomes '_', and a leading digit gets a '_' before it.
        /// </summary>
        public static string ToIdentifier(this string text)
        {
            var identifier = new string((text ?? "").Trim().Select(c => char.IsLetterOrDigit(c) || c == '_' ? c : '_').ToArray());
            return identifier.Length == 0 || char.IsDigit(identifier[0]) ? "_" + identifier : identifier;
        }

        /// <summary>
        /// Removes the prefix once, when the text starts with it.
        /// </summary>
        public static string TrimStart(this string text, string prefix)
            => !string.IsNullOrEmpty(prefix) && text.StartsWith(prefix, StringComparison.Ordinal) ? text[prefix.Length..] : text;

        /// <summary>
        /// Removes the suffix once, when the text ends with it.
        /// </summary>
        public static string TrimEnd(this string text, string suffix)
            => !string.IsNullOrEmpty(suffix) && text.EndsWith(suffix, StringComparison.Ordinal) ? text[..^suffix.Length] : text;

        /// <summary>
        /// Replaces each whole match of the regex with what replace makes of its named group.
        /// </summary>
        public static string ReplaceWithGroup(this string text, Regex regex, string groupName, Func<string, string> replace)
            => regex.Replace(text, m => replace(m.Groups[groupName].Value));

        /// <summary>
        /// Replaces, inside each match, only the named group with what replace makes of it.
        /// </summary>
        public static string ReplaceGroup(this Regex regex, string text, string groupName, Func<string, string> replace)
            => text.ReplaceGroups(in regex, (groupName, replace));

        /// <summary>
        /// Replaces, inside each match, each named group with what its function makes of it.
        /// </summary>
        public static string ReplaceGroups(this string text, in Regex regex, params (string groupName, Func<string, string> replace)[] replacements)
            => regex.Replace(text, m =>
            {
                var groups = replacements
                    .Select(r => (group: m.Groups[r.groupName], r.replace))
                    .Where(g => g.group.Success)
                    .OrderByDescending(g => g.group.Index);
                var result = m.Value;
                foreach (var (group, replace) in groups)
                {
                    var start = group.Index - m.Index;
                    result = result[..start] + replace(group.Value) + result[(start + group.Length)..];
                }
                return result;
            });

        /// <summary>
        /// Appends each line of the text with the indent before it.
        /// </summary>
        public static StringBuilder AppendWithIndentShift(this StringBuilder builder, ref string text, ref string indent)
        {
            var lines = text.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0) builder.AppendLine();
                builder.Append(indent).Append(lines[i]);
            }
            return builder;
        }
    }
}
