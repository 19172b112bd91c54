/*
 * Reads an attribute XML element into an immutable record. Its name attribute becomes an
 * IdentifierTypesEm value, and its single ProcessValue child supplies a datatype and a value that
 * are combined into a ProcessValue. The optional inuse and comparisontype attributes are left null
 * when they are absent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XAttributeElm : XBase {

    [SuppressMessage("Style", "IDE0290", Justification = "<Pending>")]
    public XAttributeElm(XElement xElement) : base(in xElement) {
        Should.True(() => xElement.Name.LocalName == "attribute");
        Name = EnumTools.ToEnum<IdentifierTypesEm>(xElement.GetAttribute("name"), true);

        IEnumerable<XElement> processValues = xElement.GetChildren("ProcessValue");
        // Exactly one ProcessValue child is expected. First() throws if there is none.
        Should.True(() => processValues.Count() == 1);
        XElement child = processValues.First();
        // The datatype text must name a DataTypeEm member exactly, or Enum.Parse throws. The value
        // attribute may be null.
        DataTypeEm datatype = Enum.Parse<DataTypeEm>(child.GetAttribute("datatype"));
        string? value = child.GetAttribute("value");
        ProcessValue = new ProcessValue(datatype, value);

        // bool.Parse ignores case, so "true" and "False" both parse. Any other present text
        // throws.
        InUse = xElement.GetAttribute("inuse") is { } str ? bool.Parse(str) : null;
        ComparisonType = xElement.GetAttribute("comparisontype") is { } a ? Enum.Parse<ComparisonTypesEm>(a) : null;
    }

    /// <summary>
    /// Name= Attribute 
    /// </summary>
    public IdentifierTypesEm Name {
        get;
    }

    public ProcessValue ProcessValue {
        get;
    }

    /// <summary>
    /// Return a {bool} or {null}
    /// </summary>
    public bool? InUse { get; }

    public ComparisonTypesEm? ComparisonType { get; }
}
