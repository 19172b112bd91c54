/*
 * Reads a ProcessInfo stage element into a record. The record holds the optional language, the
 * CDATA text of the code and global code children, and the lists of assembly references and
 * namespace imports. After the base XStage constructor runs, it checks the stage type and parses
 * each child on its own, so an absent child leaves null or an empty list. An unrecognised language
 * value throws instead. Equality, printing and the copy constructor are written out so these
 * fields take part, while the hash code comes from Element alone.
 */
using System.Diagnostics;
using System.Linq.Expressions;
using System.Text;
using System.Xml.Linq;
using Helpers;
using SherpaCore.Models;
namespace BluePrismCnv.Business.BluePrism.Models;
public record XProcessInfo : XStage
{
    /// <summary>
    /// Null when the element has no language child.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ExpressionLangEm? language;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly string? code;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly string? globalCode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IEnumerable<string>? assemblyReferences;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IEnumerable<string>? namespaceImports;
    public XProcessInfo(XElement xElement, XSubsheet xSubsheet, int index) : base(xElement, xSubsheet, index)
    {
        Expression<Func<bool>> condition = ()
            => Type == StageTypesEm.ProcessInfo;
        // The Type comparison is handed to Should.True as an expression tree rather than as an
        // evaluated bool.
        Should.True(condition);
        var xLanguage = XmlHelper.GetChild(xElement, "language")?.Let(x => XmlHelper.InnerXml(x));
        // Only the exact lowercase texts csharp and visualbasic are mapped; a missing child
        // reaches case null and leaves language null.
        switch (xLanguage)
        {
        case null:
            break;
        case "csharp":
            language = ExpressionLangEm.CSharp;
            break;
        case "visualbasic":
            language = ExpressionLangEm.VisualBasic;
            break;
        default:
            // The message names the page so the failing stage can be found, and construction of
            // the record is abandoned.
            throw new Exception($"Page '{xSubsheet.FullPageName}': '{xLanguage}' - unknown language in ProcessInfo.");
        }
        code = XmlHelper.GetChild(xElement, "code")?.Let(x => XmlHelper.GetCData(x));
        globalCode = XmlHelper.GetChild(xElement, "globalcode")?.Let(x => XmlHelper.GetCData(x));
        // An absent references or imports child gives an empty list, so after construction these
        // two are never null, although they are typed nullable. Each entry is the inner XML of one
        // reference or import element.
        assemblyReferences = (
            XmlHelper.GetChild(xElement, "references") is { } xAssemblyReferences
            ? XmlHelper.GetChildren(xAssemblyReferences, "reference").Select(r => XmlHelper.InnerXml(r)).ToList()
            : new List<string>()
        );
        namespaceImports = (
            XmlHelper.GetChild(xElement, "imports") is { } xNamespaceImports
            ? XmlHelper.GetChildren(xNamespaceImports, "import").Select(r => XmlHelper.InnerXml(r)).ToList()
            : new List<string>()
        );
    }
    public ExpressionLangEm? Language => language;
    public string? Code => code;
    public string? GlobalCode => globalCode;
    public IEnumerable<string>? AssemblyReferences => assemblyReferences;
    public IEnumerable<string>? NamespaceImports => namespaceImports;
    /// <summary>
    /// Uses only Element, so records built from the same element share a hash code whatever their
    /// parsed fields hold.
    /// </summary>
    public override int GetHashCode()
    {
        return Element.GetHashCode();
    }
    public override string ToString()
    {
        var b = new StringBuilder();
        _ = b.Append(nameof(XProcessInfo));
        _ = b.Append(" { ");
        if (PrintMembers(b)) b.Append(' ');
        _ = b.Append('}');
        return b.ToString();
    }
    protected override bool PrintMembers(StringBuilder builder)
    {
        if (base.PrintMembers(builder)) builder.Append(", ");
        _ = builder.Append("Language = ");
        // A nullable with no value prints as an empty string, so a missing language shows nothing
        // here.
        _ = builder.Append(Language.ToString());
        _ = builder.Append(", Code = ");
        _ = builder.Append(Code);
        _ = builder.Append(", GlobalCode = ");
        _ = builder.Append(GlobalCode);
        _ = builder.Append(", AssemblyReferences = ");
        _ = builder.Append(AssemblyReferences);
        _ = builder.Append(", NamespaceImports = ");
        _ = builder.Append(NamespaceImports);
        return true;
    }
    public virtual bool Equals(XProcessInfo? other)
    {
        // The two lists use the default comparer, which for List<string> is reference equality.
        // Separately parsed records with the same items differ, while a with-copy that shares the
        // lists compares equal.
        return (object)this == other || (
            base.Equals(other) &&
            EqualityComparer<ExpressionLangEm?>.Default.Equals(language, other.language) &&
            EqualityComparer<string?>.Default.Equals(code, other.code) &&
            EqualityComparer<string?>.Default.Equals(globalCode, other.globalCode) &&
            EqualityComparer<IEnumerable<string>?>.Default.Equals(assemblyReferences, other.assemblyReferences) &&
            EqualityComparer<IEnumerable<string>?>.Default.Equals(namespaceImports, other.namespaceImports)
        );
    }
    /// <summary>
    /// Copies field by field and shares the same list instances with the original.
    /// </summary>
    protected XProcessInfo(XProcessInfo original) : base(original)
    {
        language = original.language;
        code = original.code;
        globalCode = original.globalCode;
        assemblyReferences = original.assemblyReferences;
        namespaceImports = original.namespaceImports;
    }
}
