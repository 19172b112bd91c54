/*
 * Represents a parameter element read from XML. Its "name", "expression", "datatype" and
 * "comparisontype" children become an IdentifierTypesEm value, a text value and two enum values.
 * The three enum fields are converted from the child text with ToEnum. Only the expression is read
 * with correct: true. ToString and PrintMembers follow the record printing pattern, listing the
 * four fields after the base members.
 */
using System.Text;
using System.Xml.Linq;
using static Helpers.XmlHelper;
using static Helpers.EnumTools;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XElementParameter : XBase
{
    public XElementParameter(
        in XElement xElement
    ) : base(in xElement)
    {
        // The child text must convert to an IdentifierTypesEm member through ToEnum.
        Name = GetChild(xElement, "name")
            .InnerXml()
            .ToEnum<IdentifierTypesEm>();

        // Expression is the only child read with correct: true; the other three are read without
        // it.
        Expression = GetChild(xElement, "expression")
            .InnerXml(correct: true);

        Datatype = GetChild(xElement, "datatype")
            .InnerXml()
            .ToEnum<DataTypeEm>();

        ComparisonType = GetChild(xElement, "comparisontype")
            .InnerXml()
            .ToEnum<ComparisonTypesEm>();
    }

    public IdentifierTypesEm Name { get; }

    public string Expression { get; }

    public DataTypeEm Datatype { get; }

    public ComparisonTypesEm ComparisonType { get; }

    public override string ToString()
    {
        var sb = new StringBuilder();
        sb.Append("XElementParameter");
        sb.Append(" { ");
        if (PrintMembers(sb)) sb.Append(' ');
        sb.Append('}');
        return sb.ToString();
    }

    protected override bool PrintMembers(StringBuilder builder)
    {
        // Base members come first, and a comma is added only if the base printed anything.
        if (base.PrintMembers(builder)) builder.Append(", ");
        builder.Append("Name = ");
        builder.Append(Name);
        builder.Append(", Expression = ");
        builder.Append(Expression);
        builder.Append(", Datatype = ");
        builder.Append(Datatype);
        builder.Append(", ComparisonType = ");
        builder.Append(ComparisonType);
        return true;
    }
}
