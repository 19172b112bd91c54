// Stand-in for the outside CodeCompiler library: builds the source of a class.
using System.Text;
using Microsoft.CodeAnalysis;
using Cs = Microsoft.CodeAnalysis.CSharp;
using Vb = Microsoft.CodeAnalysis.VisualBasic;

namespace CodeCompiler
{
    /// <summary>
    /// Collects usings and members and writes them as one class, optionally inside a namespace.
    /// Members are appended as they are; each one starts on a new line. Nested content is indented,
    /// except lines that begin inside a multi-line string literal, whose text must not change.
    /// </summary>
    public abstract class ClassBuilder
    {
        public enum ModifiersEm
        {
            Public,
            PublicStatic,
        }

        protected static readonly string NewLine = Environment.NewLine;
        private const string indentUnit = "    ";

        protected readonly string Name;
        protected readonly ModifiersEm Modifiers;
        private readonly string namespaceName;
        private readonly List<string> usings = new List<string>();
        private readonly StringBuilder body = new StringBuilder();

        protected ClassBuilder(string name, ModifiersEm modifiers, string namespaceName)
        {
            Name = name;
            Modifiers = modifiers;
            this.namespaceName = namespaceName;
        }

        /// <summary>
        /// Null, blank and repeated names are skipped. Only the outermost class writes them; the
        /// usings of a nested class move to the class it is added to.
        /// </summary>
        public ClassBuilder AddUsing(params string[] namespaces)
        {
            foreach (var ns in namespaces ?? Array.Empty<string>())
            {
                if (!string.IsNullOrWhiteSpace(ns) && !usings.Contains(ns.Trim()))
                {
                    usings.Add(ns.Trim());
                }
            }
            return this;
        }

        public ClassBuilder AddMember(in string memberCode)
        {
            if (memberCode != null)
            {
                if (body.Length > 0 && !EndsWithLineBreak(body))
                {
                    body.Append(NewLine);
                }
                body.Append(memberCode);
            }
            return this;
        }

        public ClassBuilder AddMember(in StringBuilder memberCode) => AddMember(memberCode?.ToString());

        /// <summary>
        /// Appends the nested class as it is now, without namespace or usings.
        /// </summary>
        public ClassBuilder AddMember(in ClassBuilder nestedClass)
        {
            if (nestedClass != null)
            {
                AddUsing(nestedClass.usings.ToArray());
                AddMember(nestedClass.BuildClass());
            }
            return this;
        }

        public ClassBuilder AddLine(in int count)
        {
            for (int i = 0; i < count; i++)
            {
                body.Append(NewLine);
            }
            return this;
        }

        public override string ToString()
        {
            var result = new StringBuilder();
            foreach (var ns in usings)
            {
                result.Append(UsingLine(ns)).Append(NewLine);
            }
            if (usings.Count > 0)
            {
                result.Append(NewLine);
            }
            result.Append(namespaceName == null ? BuildClass() : Block(NamespaceLines(namespaceName), BuildClass()));
            return result.Append(NewLine).ToString();
        }

        protected abstract string UsingLine(string ns);

        /// <summary>The header (with the opening bracket, if any) and the closing line.</summary>
        protected abstract (string Open, string Close) ClassLines();

        protected abstract (string Open, string Close) NamespaceLines(string ns);

        protected abstract IEnumerable<SyntaxToken> Lex(string text);

        private string BuildClass() => Block(ClassLines(), body.ToString());

        private string Block((string Open, string Close) lines, string content)
        {
            content = content.TrimEnd('\r', '\n');
            return content.Length == 0
                ? lines.Open + NewLine + lines.Close
                : lines.Open + NewLine + Indent(content) + NewLine + lines.Close;
        }

        /// <summary>
        /// Indents every non-empty line, except lines that start inside a token (a multi-line
        /// string), found by the language's lexer.
        /// </summary>
        private string Indent(string text)
        {
            var multiLineTokens = Lex(text).Select(t => t.Span).Where(s => text.IndexOf('\n', s.Start, s.Length) >= 0).ToList();
            var result = new StringBuilder(text.Length + 256);
            bool lineStart = true;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (lineStart && c != '\r' && c != '\n' && !multiLineTokens.Any(s => s.Start < i && i < s.End))
                {
                    result.Append(indentUnit);
                }
                result.Append(c);
                lineStart = c == '\n';
            }
            return result.ToString();
        }

        internal static bool EndsWithLineBreak(StringBuilder builder) => builder.Length > 0 && builder[builder.Length - 1] == '\n';

        /// <summary>
        /// Trims the name and replaces each character an identifier cannot hold with '_'; a name
        /// that cannot start an identifier gets '_' before it.
        /// </summary>
        protected static string ToIdentifierChars(string name, Func<char, bool> isPart, Func<char, bool> isStart)
        {
            var id = new string((name ?? "").Trim().Select(c => isPart(c) ? c : '_').ToArray());
            return id.Length == 0 || !isStart(id[0]) ? "_" + id : id;
        }
    }

    /// <summary>
    /// C#: `public [static ]class Name { … }` inside `namespace X { … }`.
    /// </summary>
    public class CsClassBuilder : ClassBuilder
    {
        public CsClassBuilder(in string name, in ModifiersEm modifiers, in string namespaceName) : base(name, modifiers, namespaceName)
        {
        }

        /// <summary>
        /// A valid C# identifier for any text; a keyword gets '@' before it (class → @class).
        /// </summary>
        public static string GetIdentifier(in string name)
        {
            var id = ToIdentifierChars(name, Cs.SyntaxFacts.IsIdentifierPartCharacter, Cs.SyntaxFacts.IsIdentifierStartCharacter);
            return Cs.SyntaxFacts.GetKeywordKind(id) != Cs.SyntaxKind.None ? "@" + id : id;
        }

        protected override string UsingLine(string ns) => $"using {ns};";

        protected override (string Open, string Close) ClassLines()
            => ($"public {(Modifiers == ModifiersEm.PublicStatic ? "static " : "")}class {Name}{NewLine}{{", "}");

        protected override (string Open, string Close) NamespaceLines(string ns) => ($"namespace {ns}{NewLine}{{", "}");

        protected override IEnumerable<SyntaxToken> Lex(string text) => Cs.SyntaxFactory.ParseTokens(text);
    }

    /// <summary>
    /// VB: `Public Class Name … End Class` inside `Namespace X … End Namespace`. VB has no static
    /// classes, so PublicStatic writes `Public NotInheritable Class Name` (its members stay Shared as
    /// written; a Module would reject the Shared modifier).
    /// </summary>
    public class VbClassBuilder : ClassBuilder
    {
        public VbClassBuilder(in string name, in ModifiersEm modifiers, in string namespaceName) : base(name, modifiers, namespaceName)
        {
        }

        /// <summary>
        /// A valid VB identifier for any text; a reserved keyword is put in brackets (Class → [Class]).
        /// </summary>
        public static string GetIdentifier(in string name)
        {
            var id = ToIdentifierChars(name, Vb.SyntaxFacts.IsIdentifierPartCharacter, Vb.SyntaxFacts.IsIdentifierStartCharacter);
            // A lone "_" is the line continuation, not an identifier.
            if (id.All(c => c == '_'))
            {
                id += "_";
            }
            return Vb.SyntaxFacts.IsReservedKeyword(Vb.SyntaxFacts.GetKeywordKind(id)) ? $"[{id}]" : id;
        }

        protected override string UsingLine(string ns) => $"Imports {ns}";

        protected override (string Open, string Close) ClassLines()
            => ($"Public {(Modifiers == ModifiersEm.PublicStatic ? "NotInheritable " : "")}Class {Name}", "End Class");

        protected override (string Open, string Close) NamespaceLines(string ns) => ($"Namespace {ns}", "End Namespace");

        protected override IEnumerable<SyntaxToken> Lex(string text) => Vb.SyntaxFactory.ParseTokens(text);
    }

    /// <summary>
    /// Writes an opening bracket now and the closing one when disposed. A block bracket (closing on a
    /// new line, or with an empty left side such as a VB `Sub … End Sub` body) starts its content on
    /// a new line and puts the closing text on its own line; other brackets stay on one line.
    /// startNewLine is the line break text to use (null: Environment.NewLine).
    /// </summary>
    public class Braket : IDisposable
    {
        private readonly StringBuilder builder;
        private readonly string right;
        private readonly bool isBlock;
        private readonly string newLine;
        private bool isDisposed;

        public Braket(in StringBuilder builder, in string left, in string right, in bool closeOnNewLine, in string startNewLine)
        {
            this.builder = builder;
            this.right = right ?? "";
            newLine = startNewLine ?? Environment.NewLine;
            isBlock = closeOnNewLine || string.IsNullOrEmpty(left);
            builder.Append(left);
            if (isBlock)
            {
                startLine();
            }
        }

        /// <summary>"(" … ")" on the same line.</summary>
        public static Braket Round(in StringBuilder builder, in string newLine = null) => new Braket(builder, "(", ")", false, newLine);

        /// <summary>"{" on a new line, the content on the next lines, "}" on its own line.</summary>
        public static Braket Curly(in StringBuilder builder, in string newLine = null)
        {
            if (builder.Length > 0 && !ClassBuilder.EndsWithLineBreak(builder))
            {
                builder.Append(newLine ?? Environment.NewLine);
            }
            return new Braket(builder, "{", "}", true, newLine);
        }

        public void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            isDisposed = true;
            if (isBlock)
            {
                startLine();
            }
            builder.Append(right);
        }

        private void startLine()
        {
            if (builder.Length > 0 && !ClassBuilder.EndsWithLineBreak(builder))
            {
                builder.Append(newLine);
            }
        }
    }
}
