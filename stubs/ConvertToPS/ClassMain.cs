// Stand-in for the outside ConvertToPS library: turns a BluePrism expression into the
// PowerShell-style expression the designer's blocks hold.
using System.Text;
using Helpers;
using Newtonsoft.Json;

namespace ConvertToPS
{
    public class ClassMain
    {
        /// <summary>
        /// Converts one BluePrism expression. The values of variables are the caller's variable
        /// info as JSON (only VarName and CollectionInfo are read), keyed by BluePrism name. Names
        /// the dictionary lacks are still converted and listed in listUnknown (once each). Text
        /// that cannot be parsed is returned as it is, with one "syntax error: ..." entry in
        /// listUnknown instead of an exception. lhsInfoJson is not needed by this conversion.
        /// </summary>
        public string ConvertBP(string bpExpression, string lhsInfoJson, IReadOnlyDictionary<string, string> variables, out string[] listUnknown)
        {
            if (string.IsNullOrEmpty(bpExpression))
            {
                listUnknown = [];
                return "";
            }

            var parser = new Parser(bpExpression, variables ?? new Dictionary<string, string>());
            try
            {
                var result = parser.ParseAll();
                listUnknown = parser.Unknown.ToArray();
                return result?.Text ?? "";
            }
            catch (FormatException e)
            {
                listUnknown = [$"syntax error: {e.Message}"];
                return bpExpression;
            }
        }

        private class VarInfo
        {
            public string VarName { get; set; }
            public CollInfo CollectionInfo { get; set; }
        }

        private class CollInfo
        {
            public string FieldName { get; set; }
            public bool IsUsedInForeach { get; set; }
            public List<CollInfo> InnerCollectionsInfo { get; set; }
        }

        private enum Tk { Name, Text, Number, Word, Op, End }

        private record Token(Tk Kind, string Text, int Pos);

        /// <summary>
        /// A converted piece: its PowerShell text, how tightly it binds (0 logic, 1 comparison,
        /// 2 additive, 3 multiplicative, 4 unary, 5 primary), whether it is known to be text, and
        /// whether it is a function call (which a cast must wrap in parentheses).
        /// </summary>
        private record Ps(string Text, int Level, bool IsString = false, bool IsCall = false)
        {
            public string Wrap(int minLevel) => Level >= minLevel ? Text : $"({Text})";
        }

        /// <summary>
        /// Tokenizer and recursive-descent parser; it writes PowerShell while it parses. Precedence
        /// from loosest: OR, AND, comparisons, &amp;, + -, * / MOD, ^, unary - and NOT.
        /// </summary>
        private class Parser
        {
            private readonly string _src;
            private readonly IReadOnlyDictionary<string, string> _vars;
            private readonly List<Token> _tokens = [];
            private int _i;

            public List<string> Unknown { get; } = [];

            public Parser(string src, IReadOnlyDictionary<string, string> vars)
            {
                _src = src;
                _vars = vars;
            }

            public Ps ParseAll()
            {
                Tokenize();
                if (Peek.Kind == Tk.End) return null;
                var result = Or();
                if (Peek.Kind != Tk.End) throw Error($"unexpected {Show(Peek)}", Peek.Pos);
                return result;
            }

            private static FormatException Error(string message, int pos) => new($"{message} at position {pos + 1}");

            #region Tokenizer

            private void Tokenize()
            {
                var s = _src;
                for (int p = 0; p < s.Length;)
                {
                    char c = s[p];
                    if (char.IsWhiteSpace(c)) { p++; continue; }
                    int start = p;
                    if (c == '[')
                    {
                        int end = s.IndexOfAny(['[', ']'], p + 1);
                        if (end < 0 || s[end] == '[') throw Error("unclosed '['", start);
                        _tokens.Add(new(Tk.Name, s[(p + 1)..end], start));
                        p = end + 1;
                    }
                    else if (c == ']') throw Error("unmatched ']'", p);
                    else if (c == '"')
                    {
                        var text = new StringBuilder();
                        for (p++; ; p++)
                        {
                            if (p >= s.Length) throw Error("unclosed text literal", start);
                            if (s[p] == '"')
                            {
                                if (p + 1 < s.Length && s[p + 1] == '"') { text.Append('"'); p++; }
                                else { p++; break; }
                            }
                            else text.Append(s[p]);
                        }
                        _tokens.Add(new(Tk.Text, text.ToString(), start));
                    }
                    else if (char.IsDigit(c) || (c == '.' && p + 1 < s.Length && char.IsDigit(s[p + 1])))
                    {
                        while (p < s.Length && char.IsDigit(s[p])) p++;
                        if (p < s.Length && s[p] == '.')
                            for (p++; p < s.Length && char.IsDigit(s[p]); p++) { }
                        if (p < s.Length && (char.IsLetter(s[p]) || s[p] == '_' || s[p] == '.'))
                            throw Error($"malformed number '{s[start..(p + 1)]}'", start);
                        var number = s[start..p];
                        _tokens.Add(new(Tk.Number, number.StartsWith('.') ? "0" + number : number.TrimEnd('.'), start));
                    }
                    else if (char.IsLetter(c) || c == '_')
                    {
                        while (p < s.Length && (char.IsLetterOrDigit(s[p]) || s[p] == '_')) p++;
                        _tokens.Add(new(Tk.Word, s[start..p], start));
                    }
                    else
                    {
                        var two = p + 1 < s.Length ? s.Substring(p, 2) : null;
                        if (two is "<>" or "<=" or ">=") { _tokens.Add(new(Tk.Op, two, start)); p += 2; }
                        else if ("&+-*/^=<>(),".Contains(c)) { _tokens.Add(new(Tk.Op, c.ToString(), start)); p++; }
                        else throw Error($"unexpected character '{c}'", p);
                    }
                }
                _tokens.Add(new(Tk.End, "end of expression", s.Length));
            }

            private Token Peek => _tokens[_i];

            private static string Show(Token t) => t.Kind switch
            {
                Tk.End => t.Text,
                Tk.Name => $"'[{t.Text}]'",
                Tk.Text => "text literal",
                _ => $"'{t.Text}'",
            };

            private bool IsOp(string op) => Peek.Kind == Tk.Op && Peek.Text == op;

            private bool IsWord(string word)
                => Peek.Kind == Tk.Word && string.Equals(Peek.Text, word, StringComparison.OrdinalIgnoreCase);

            private void Expect(string op)
            {
                if (!IsOp(op)) throw Error($"expected '{op}' but found {Show(Peek)}", Peek.Pos);
                _i++;
            }

            #endregion

            #region Grammar

            private Ps Or()
            {
                var left = And();
                while (IsWord("OR")) { _i++; left = Binary(left, "-or", And(), 0); }
                return left;
            }

            private Ps And()
            {
                var left = Comparison();
                while (IsWord("AND")) { _i++; left = Binary(left, "-and", Comparison(), 0); }
                return left;
            }

            private static readonly Dictionary<string, string> comparisons = new()
            {
                ["="] = "-eq", ["<>"] = "-ne", ["<"] = "-lt", [">"] = "-gt", ["<="] = "-le", [">="] = "-ge",
            };

            private Ps Comparison()
            {
                var left = Concat();
                while (Peek.Kind == Tk.Op && comparisons.TryGetValue(Peek.Text, out var op))
                {
                    _i++;
                    left = Binary(left, op, Concat(), 1);
                }
                return left;
            }

            /// <summary>
            /// a &amp; b becomes a + b when a is surely text (a text literal or a concatenation),
            /// else [string]a + b: a variable may hold $null or a number at run time.
            /// </summary>
            private Ps Concat()
            {
                var left = Additive();
                while (IsOp("&"))
                {
                    _i++;
                    var right = Additive();
                    var l = left.IsString ? left.Wrap(2)
                        : "[string]" + (left.IsCall ? $"({left.Text})" : left.Wrap(5));
                    left = new Ps($"{l} + {right.Wrap(3)}", 2, IsString: true);
                }
                return left;
            }

            private Ps Additive()
            {
                var left = Multiplicative();
                while (IsOp("+") || IsOp("-"))
                {
                    var op = Peek.Text;
                    _i++;
                    left = Binary(left, op, Multiplicative(), 2);
                }
                return left;
            }

            private Ps Multiplicative()
            {
                var left = Power();
                while (IsOp("*") || IsOp("/") || IsWord("MOD"))
                {
                    var op = IsOp("*") || IsOp("/") ? Peek.Text : "%";
                    _i++;
                    left = Binary(left, op, Power(), 3);
                }
                return left;
            }

            private Ps Power()
            {
                var left = Unary();
                while (IsOp("^"))
                {
                    _i++;
                    left = new Ps($"[math]::Pow({left.Text}, {Unary().Text})", 5);
                }
                return left;
            }

            private Ps Unary()
            {
                if (IsOp("-")) { _i++; return new Ps("-" + Unary().Wrap(5), 4); }
                if (IsOp("+")) { _i++; return Unary(); }
                if (IsWord("NOT")) { _i++; return new Ps("-not " + Unary().Wrap(5), 4); }
                return Primary();
            }

            private Ps Primary()
            {
                var t = Peek;
                _i++;
                switch (t.Kind)
                {
                    case Tk.Number:
                        return new Ps(t.Text, 5);
                    case Tk.Text:
                        return new Ps(QuoteText(t.Text), 5, IsString: true);
                    case Tk.Name:
                        return Reference(t.Text);
                    case Tk.Op when t.Text == "(":
                        var inner = Or();
                        Expect(")");
                        return inner with { Text = $"({inner.Text})", Level = 5, IsCall = false };
                    case Tk.Word when IsOpAt(_i, "("):
                        _i++;
                        var args = new List<string>();
                        if (!IsOp(")"))
                        {
                            do
                            {
                                if (args.Count > 0) _i++;
                                args.Add(Or().Text);
                            } while (IsOp(","));
                        }
                        Expect(")");
                        return new Ps($"{t.Text}({string.Join(", ", args)})", 5, IsCall: true);
                    case Tk.Word when t.Text.Equals("True", StringComparison.OrdinalIgnoreCase):
                        return new Ps("$true", 5);
                    case Tk.Word when t.Text.Equals("False", StringComparison.OrdinalIgnoreCase):
                        return new Ps("$false", 5);
                    case Tk.Word:
                        throw Error($"unknown word '{t.Text}'", t.Pos);
                    default:
                        throw Error($"unexpected {Show(t)}", t.Pos);
                }
            }

            private bool IsOpAt(int i, string op) => _tokens[i].Kind == Tk.Op && _tokens[i].Text == op;

            private Ps Binary(Ps left, string op, Ps right, int level)
                => new($"{left.Wrap(level)} {op} {right.Wrap(level + 1)}", level);

            #endregion

            #region Names

            /// <summary>
            /// [Name] becomes $VarName. [Coll.Field] becomes the field of the current row:
            /// $VarName_Row.'Field' inside a ForEach over the collection, else
            /// $VarName.Rows[0].'Field'; a nested collection adds .'Inner'.Rows[0] per level.
            /// </summary>
            private Ps Reference(string bpName)
            {
                if (bpName.Trim().Length == 0)
                {
                    AddUnknown("[]");
                    return new Ps("$null", 5);
                }

                var info = Lookup(bpName);
                if (info != null) return new Ps(Variable(info.VarName), 5);

                // The longest prefix before a dot that names a variable is the collection.
                for (int dot = bpName.LastIndexOf('.'); dot > 0; dot = bpName.LastIndexOf('.', dot - 1))
                {
                    info = Lookup(bpName[..dot]);
                    if (info == null) continue;
                    var coll = info.CollectionInfo;
                    var text = Variable(info.VarName) + (coll?.IsUsedInForeach == true ? "_Row" : ".Rows[0]");
                    var fields = bpName[(dot + 1)..].Split('.');
                    var inner = coll?.InnerCollectionsInfo;
                    int f = 0;
                    for (; f < fields.Length - 1; f++)
                    {
                        var nested = inner?.FirstOrDefault(c => string.Equals(c.FieldName, fields[f], StringComparison.OrdinalIgnoreCase));
                        if (nested == null) break;
                        text += $".{QuoteMember(fields[f])}.Rows[0]";
                        inner = nested.InnerCollectionsInfo;
                    }
                    return new Ps(text + "." + QuoteMember(string.Join(".", fields[f..])), 5);
                }

                var firstDot = bpName.IndexOf('.');
                if (firstDot <= 0)
                {
                    AddUnknown(bpName);
                    return new Ps(Variable(bpName.ToIdentifier()), 5);
                }
                AddUnknown(bpName[..firstDot]);
                return new Ps($"{Variable(bpName[..firstDot].ToIdentifier())}.Rows[0].{QuoteMember(bpName[(firstDot + 1)..])}", 5);
            }

            private void AddUnknown(string name)
            {
                if (!Unknown.Contains(name)) Unknown.Add(name);
            }

            /// <summary>
            /// Exact key first, then the trimmed name, then ignoring case (BluePrism names are not
            /// case-sensitive). A value that is not valid variable JSON counts as missing.
            /// </summary>
            private VarInfo Lookup(string bpName)
            {
                if (!_vars.TryGetValue(bpName, out var json) && !_vars.TryGetValue(bpName.Trim(), out json))
                    json = _vars.FirstOrDefault(kv => string.Equals(kv.Key.Trim(), bpName.Trim(), StringComparison.OrdinalIgnoreCase)).Value;
                if (json == null) return null;
                try
                {
                    var info = JsonConvert.DeserializeObject<VarInfo>(json);
                    return string.IsNullOrEmpty(info?.VarName) ? null : info;
                }
                catch (JsonException)
                {
                    return null;
                }
            }

            #endregion
        }

        #region PowerShell text

        /// <summary>
        /// $name for a plain identifier, else ${name} with ` escaping '}' and '`'.
        /// </summary>
        private static string Variable(string name)
            => name.All(c => char.IsLetterOrDigit(c) || c == '_')
                ? "$" + name
                : "${" + name.Replace("`", "``").Replace("}", "`}").Replace("{", "`{") + "}";

        /// <summary>
        /// A member name in single quotes; PowerShell treats the typographic single quotes as
        /// quotes too, so every kind is doubled.
        /// </summary>
        private static string QuoteMember(string name)
        {
            var text = new StringBuilder("'");
            foreach (var c in name)
            {
                text.Append(c);
                if (c is '\'' or '\u2018' or '\u2019' or '\u201A' or '\u201B') text.Append(c);
            }
            return text.Append('\'').ToString();
        }

        /// <summary>
        /// A double-quoted PowerShell string: backtick escapes '`', '$', the double quotes
        /// (typographic ones included) and control characters.
        /// </summary>
        private static string QuoteText(string value)
        {
            var text = new StringBuilder("\"");
            foreach (var c in value)
            {
                text.Append(c switch
                {
                    '`' or '$' or '"' or '\u201C' or '\u201D' or '\u201E' => "`" + c,
                    '\r' => "`r",
                    '\n' => "`n",
                    '\t' => "`t",
                    '\0' => "`0",
                    _ => c.ToString(),
                });
            }
            return text.Append('"').ToString();
        }

        #endregion
    }
}
