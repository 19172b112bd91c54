/*
 * Wraps one parameter XML element as an immutable record: the name child becomes a
 * ParameterNamesEm value and the value child's inner XML is kept as plain text.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Xml.Linq;

using Helpers;

using static Helpers.StringExtentions;
using static Helpers.XmlHelper;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XAppParameter : XBase {

    [SuppressMessage("Style", "IDE0290", Justification = "<Pending>")]
    public XAppParameter(XElement xElement) : base(in xElement) {
        // The element name is checked before any child is read.
        Should.True(() => xElement.Name.LocalName == "parameter");
        Name = EnumTools.ToEnum<ParameterNamesEm>(xElement.GetChild("name").InnerXml().ToIdentifier(), true);
        Value = xElement.GetChild("value").InnerXml();
    }

    /// <summary>
    /// XParamater Name 
    /// </summary>
    public ParameterNamesEm Name { get; }

    public string Value { get; }
}
