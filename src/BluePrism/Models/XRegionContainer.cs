/*
 * Represents a region-container element whose direct region children are also exposed as a typed
 * Regions list.
 */
using System.Text;
using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XRegionContainer : XAppElement {
  public XRegionContainer(XElement xElement, XApplication xApplication, XAppElement? parent = null) : base(
    xElement, xApplication, parent
  ) {
    Should.True(() => xElement.Name.LocalName == "region-container"); // throws exception

    // The base constructor has already built Children at this point, so this filter picks up every
    // direct XRegion child. Regions nested deeper are not included.
    this.Regions = this.Children.Where(x => x is XRegion).Cast<XRegion>().ToList();
  }

  public IEnumerable<XRegion> Regions { get; }

  public override string ToString() {
    StringBuilder builder = new();
    builder.Append(nameof(XRegionContainer));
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

    builder.Append($"{nameof(this.Regions)} = ");
    builder.Append(this.Regions);

    return true;
  }

  protected XRegionContainer(XRegionContainer original) : base(original) => this.Regions = original.Regions;

  /// <summary>
  /// Regions compare and hash by list reference, so two containers are only equal when they share
  /// the same Regions instance.
  /// </summary>
  public virtual bool Equals(XRegionContainer? other)
    => (object)this == other || base.Equals(other) && EqualityComparer<IEnumerable<XRegion>>.Default.Equals(this.Regions, other.Regions);

  public override int GetHashCode() => (base.GetHashCode() * -1521134295) + EqualityComparer<IEnumerable<XRegion>>.Default.GetHashCode(this.Regions);
}
