/*
 * Wraps an XML node that names an application element by id and carries element parameters. The id
 * is resolved to the matching XAppElement in the subsheet's process application, and each
 * elementparameter child is parsed.
 */
using System.Text;
using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XAppElementWithParameter : XBase {
  public XAppElementWithParameter(in XElement xElement, XSubsheet xSubsheet) : base(in xElement) {
    Guid id;
    unchecked {
      id = Guid.Parse(XmlHelper.GetAttribute(xElement, "id")!);
    }

    // AppElement stays null when the process has no application, the application has no root
    // element, or no element in the tree has this id.
    if (xSubsheet.Process.Application?.RootElement is not null) {
      AppElement = xSubsheet.Process.Application.RootElement.FindElement(in id);
    }

    // Parameters are materialized into a list, so later enumeration does not re-read the XML.
    this.Parameters = XmlHelper.GetChildren(xElement, "elementparameter").Select(x => new XElementParameter(in x))
      .ToList();
  }

  public XAppElement? AppElement { get; }

  public IEnumerable<XElementParameter> Parameters { get; }

  public override string ToString() {
    StringBuilder builder = new();
    builder.Append(nameof(XAppElementWithParameter));
    builder.Append(" { ");
    if (this.PrintMembers(builder)) {
      builder.Append(' ');
    }

    builder.Append('}');
    return builder.ToString();
  }

  protected override bool PrintMembers(StringBuilder builder) {
    if (base.PrintMembers(builder)) {
      builder.Append(", ");
    }

    builder.Append($"{nameof(this.AppElement)} = ");
    builder.Append(this.AppElement);
    builder.Append($", {nameof(this.Parameters)} = ");
    builder.Append(this.Parameters);

    return true;
  }

  protected XAppElementWithParameter(XAppElementWithParameter original) : base(original) {
    this.AppElement = original.AppElement;
    this.Parameters = original.Parameters;
  }

  /// <summary>
  /// Parameters compare and hash by list reference, not item by item, so two instances are only
  /// equal when they hold the same list instance.
  /// </summary>
  public virtual bool Equals(XAppElementWithParameter? other)
    => (object)this == other || base.Equals(other) && EqualityComparer<XAppElement?>.Default.Equals(this.AppElement, other.AppElement) &&
      EqualityComparer<IEnumerable<XElementParameter>>.Default.Equals(this.Parameters, other.Parameters);

  public override int GetHashCode()
    => ((base.GetHashCode() * -1521134295 + EqualityComparer<XAppElement?>.Default.GetHashCode(this.AppElement)) * -1521134295) +
    EqualityComparer<IEnumerable<XElementParameter>>.Default.GetHashCode(this.Parameters);
}
