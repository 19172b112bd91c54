/*
 * Represents one step of a Read stage. It adds the raw text of the element's stage attribute to
 * the XStep base and to printing, hashing, equality and copying.
 */
using System.Diagnostics;
using System.Text;
using System.Xml.Linq;
using Helpers;
namespace BluePrismCnv.Business.BluePrism.Models;
public record XReadStep : XStep
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly string stage;
    public XReadStep(XElement xElement, XStage xStage) : base(xElement, xStage)
    {
        // Stored as the attribute text, with no parsing.
        stage = XmlHelper.GetAttribute(xElement, "stage");
    }
    public string Stage => stage;
    public override string ToString()
    {
        var b = new StringBuilder();
        _ = b.Append(nameof(XReadStep));
        _ = b.Append(" { ");
        if (PrintMembers(b)) b.Append(' ');
        _ = b.Append('}');
        return b.ToString();
    }
    protected override bool PrintMembers(StringBuilder builder)
    {
        if (base.PrintMembers(builder)) builder.Append(", ");
        _ = builder.Append("Stage = ");
        _ = builder.Append(Stage);
        return true;
    }
    public override int GetHashCode()
    {
        return (base.GetHashCode() * -1521134295) + EqualityComparer<string>.Default.GetHashCode(stage);
    }
    public virtual bool Equals(XReadStep? other)
    {
        // The default string comparer is ordinal and case-sensitive, so stage values that differ
        // only in case make two steps unequal.
        return (object)this == other || (base.Equals(other) && EqualityComparer<string>.Default.Equals(stage, other.stage));
    }
    protected XReadStep(XReadStep original) : base(original)
    {
        stage = original.stage;
    }
}
