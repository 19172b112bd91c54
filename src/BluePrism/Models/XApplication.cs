/*
 * Parses an appdef node into the root of an application element tree plus its app type info. The
 * constructor hands itself to the root XAppElement, so every element in the tree refers back to
 * this object. Either part is null when its child node is absent.
 */
using System.Text;
using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XApplication : XBase {
  public XApplication(XElement xElement) : base(in xElement) {
    Should.True(() => xElement.Name.LocalName == "appdef"); // throws exception

    var child = XmlHelper.GetChild(xElement, "element");
    this.RootElement = child is null ? null : new XAppElement(child, this);
    var appTypeInfo = XmlHelper.GetChild(xElement, "apptypeinfo");
    // App type info is kept both as namespace-free XML text and as a parsed XAppTypeInfo.
    this.AppTypeInfoXml = appTypeInfo?.CloneWithoutNamespaces()?.ToString();
    this.AppTypeInfo = appTypeInfo is null ? null : new XAppTypeInfo(appTypeInfo);
  }

  public XAppElement? RootElement { get; }

  public string? AppTypeInfoXml { get; }

  public XAppTypeInfo? AppTypeInfo { get; }

  /// <summary>
  /// Returns only the type name, so elements that print their Application do not expand the whole
  /// tree.
  /// </summary>
  public override string ToString() => nameof(XApplication);

  protected override bool PrintMembers(StringBuilder builder) {
    if (base.PrintMembers(builder)) {
      builder.Append(", ");
    }

    builder.Append($"{nameof(this.RootElement)} = ");
    builder.Append(this.RootElement);
    builder.Append($", {nameof(this.AppTypeInfoXml)} = ");
    builder.Append(this.AppTypeInfoXml);
    builder.Append($", {nameof(this.AppTypeInfo)} = ");
    builder.Append(this.AppTypeInfo);

    return true;
  }

  /// <summary>
  /// Copy constructor for with-expressions; the copy shares the same RootElement, whose elements
  /// still point to the original application.
  /// </summary>
  protected XApplication(XApplication original) : base(original) {
    this.RootElement = original.RootElement;
    this.AppTypeInfoXml = original.AppTypeInfoXml;
    this.AppTypeInfo = original.AppTypeInfo;
  }

  public virtual bool Equals(XApplication? other)
    => (object)this == other || base.Equals(other) && EqualityComparer<XAppElement?>.Default.Equals(this.RootElement, other.RootElement) &&
      EqualityComparer<string?>.Default.Equals(this.AppTypeInfoXml, other.AppTypeInfoXml) &&
      EqualityComparer<XAppTypeInfo?>.Default.Equals(this.AppTypeInfo, other.AppTypeInfo);

  public override int GetHashCode()
    => ((((base.GetHashCode() * -1521134295) + EqualityComparer<XAppElement?>.Default.GetHashCode(this.RootElement)) * -1521134295) +
    EqualityComparer<string?>.Default.GetHashCode(this.AppTypeInfoXml)) * -1521134295 +
    EqualityComparer<XAppTypeInfo?>.Default.GetHashCode(this.AppTypeInfo);
}
