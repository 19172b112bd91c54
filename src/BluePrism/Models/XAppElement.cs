/*
 * Builds a tree of application elements from XML nodes named element, region-container or region,
 * reading each node's settings from its child nodes. The constructor recurses. Every matching
 * child node becomes an XAppElement, XRegionContainer or XRegion, chosen by node name. Each child
 * shares the same application and takes the new object as its parent. FindElement then walks that
 * tree depth first by Id, and PrintMembers writes the record-style text that subclasses extend.
 */
using System.Text;
using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XAppElement : XBase {
  public XAppElement(XElement xElement, XApplication xApplication, XAppElement? parent = null) : base(in xElement) {
    Should.True(xElement.Name.LocalName is "element" or "region-container" or "region");

    this.Application = xApplication;
    this.Parent = parent;

    this.Name = XmlHelper.GetAttribute(xElement, "name")!;
    // Each of these reads throws if the child node is missing or its text does not parse.
    // Guid.Parse, Enum.Parse (case-sensitive names) and bool.Parse all reject null or malformed
    // input.
    this.Id = Guid.Parse(XmlHelper.InnerXml(XmlHelper.GetChild(xElement, "id"))!);
    this.Type = Enum.Parse<ElementTypeEm>(XmlHelper.InnerXml(XmlHelper.GetChild(xElement, "type"))!);
    this.Basetype = Enum.Parse<ElementTypeEm>(XmlHelper.InnerXml(XmlHelper.GetChild(xElement, "basetype"))!);
    this.Datatype = Enum.Parse<DataTypeEm>(XmlHelper.InnerXml(XmlHelper.GetChild(xElement, "datatype"))!);
    this.Diagnose = bool.Parse(XmlHelper.InnerXml(XmlHelper.GetChild(xElement, "diagnose"))!);

    // Children are built before this constructor finishes. So when each child is created, its
    // Parent points to an object whose Children and Attributes are not yet set.
    this.Children = XmlHelper.GetChildren(
      xElement, x => x.Name.LocalName
        is "element"
        or "region-container"
        or "region"
    )
      .Select(
        x => x.Name.LocalName switch {
          "element" => new XAppElement(x, xApplication, this),
          "region-container" => new XRegionContainer(x, xApplication, this),
          "region" => new XRegion(x, xApplication, this),
          _ => throw new Exception("Unxpected node: " + x.Name.LocalName),
        }
      )
      .ToList();

    // The attributes node is kept twice: as namespace-free XML text and as parsed XAttributeElm
    // objects. Without the node, AttributesXml is null and Attributes is an empty list.
    var attributes = XmlHelper.GetChild(xElement, "attributes");
    this.AttributesXml = attributes?.CloneWithoutNamespaces()?.ToString();
    this.Attributes = attributes is null ? new List<XAttributeElm>() : XmlHelper.GetChildren(attributes, "attribute")
      .Select(a => new XAttributeElm(a))
      .ToList();
  }

  public string Name { get; }

  public Guid Id { get; }

  public ElementTypeEm Type { get; }

  public ElementTypeEm Basetype { get; }

  public DataTypeEm Datatype { get; }

  public bool Diagnose { get; }

  public string? AttributesXml { get; }

  public IEnumerable<XAttributeElm> Attributes { get; }

  public XApplication Application { get; }

  public IEnumerable<XAppElement> Children { get; }

  public XAppElement? Parent { get; }

  /// <summary>
  /// Pre-order search: checks this element, then each child subtree in order. Returns the first
  /// match, or null when no element in the subtree has that Id.
  /// </summary>
  public XAppElement? FindElement(in Guid id) {
    if (this.Id == id) {
      return this;
    } else {
      foreach (var child in this.Children) {
        var foundElement = child.FindElement(in id);
        if (foundElement is not null) {
          return foundElement;
        }
      }
    }

    return null;
  }

  /// <summary>
  /// Hashes on Id alone; records that are equal in all members also share an Id, so this stays
  /// consistent with equality.
  /// </summary>
  public override int GetHashCode() => this.Id.GetHashCode();

  public override string ToString() {
    StringBuilder builder = new();
    builder.Append(nameof(XAppElement));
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

    builder.Append($"{nameof(this.Name)} = ");
    builder.Append(this.Name);
    builder.Append($", {nameof(this.Id)} = ");
    builder.Append(this.Id.ToString());
    builder.Append($", {nameof(this.Type)} = ");
    builder.Append(this.Type.ToString());
    builder.Append($", {nameof(this.Basetype)} = ");
    builder.Append(this.Basetype.ToString());
    builder.Append($", {nameof(this.Datatype)} = ");
    builder.Append(this.Datatype.ToString());
    builder.Append($", {nameof(this.Diagnose)} = ");
    builder.Append(this.Diagnose.ToString());
    builder.Append($", {nameof(this.AttributesXml)} = ");
    builder.Append(this.AttributesXml);
    builder.Append($", {nameof(this.Attributes)} = ");
    // Appending a collection writes its type name, not its items. Application prints through
    // XApplication's short ToString, while Parent prints its full chain upward.
    builder.Append(this.Attributes);
    builder.Append($", {nameof(this.Application)} = ");
    builder.Append(this.Application);
    builder.Append($", {nameof(this.Children)} = ");
    builder.Append(this.Children);
    builder.Append($", {nameof(this.Parent)} = ");
    builder.Append(this.Parent);

    return true;
  }

  /// <summary>
  /// Copy constructor for with-expressions; the new record shares the same Children, Attributes,
  /// Application and Parent references.
  /// </summary>
  protected XAppElement(XAppElement original) : base(original) {
    this.Name = original.Name;
    this.Id = original.Id;
    this.Type = original.Type;
    this.Basetype = original.Basetype;
    this.Datatype = original.Datatype;
    this.Diagnose = original.Diagnose;
    this.AttributesXml = original.AttributesXml;
    this.Attributes = original.Attributes;
    this.Application = original.Application;
    this.Children = original.Children;
    this.Parent = original.Parent;
  }
}
