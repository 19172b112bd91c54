/*
 * Represents a region element: a kind of XAppElement that also records the element it was built
 * under as its container.
 */
using System.Text;
using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XRegion : XAppElement {
  /// <summary>
  /// Unlike the base, parent is required here. XAppElement passes itself when it builds a region
  /// child, so Container equals Parent.
  /// </summary>
  public XRegion(XElement xElement, XApplication xApplication, XAppElement parent) : base(xElement, xApplication, parent) {
    Should.True(() => xElement.Name.LocalName == "region"); // throws exception

    this.Container = parent;
  }

  public XAppElement Container { get; }

  public override string ToString() {
    StringBuilder builder = new();
    builder.Append(nameof(XRegion));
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

    builder.Append($"{nameof(this.Container)} = ");
    builder.Append(this.Container);

    return true;
  }

  /// <summary>
  /// Copies share the container reference.
  /// </summary>
  protected XRegion(XRegion original) : base(original) => this.Container = original.Container;

  /// <summary>
  /// Adds Container to base equality, and hashing folds the container's hash into the base hash.
  /// </summary>
  public virtual bool Equals(XRegion? other)
    => (object)this == other || base.Equals(other) && EqualityComparer<XAppElement>.Default.Equals(this.Container, other.Container);

  public override int GetHashCode() => (base.GetHashCode() * -1521134295) + EqualityComparer<XAppElement>.Default.GetHashCode(this.Container);
}
