/*
 * Models one field of a collection definition, read from a "field" XML element. Each child "field"
 * element becomes a nested definition through the same constructor, so one call captures the whole
 * field tree.
 */
using Helpers;
using SherpaCore.Models;
using System.Xml.Linq;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XCollectionField : ICollectionField
{
    public XCollectionField(in XElement xElement)
    {
        Should.True(xElement.Name.LocalName == "field");
        this.Name = xElement.GetAttribute("name")!;
        this.Type = Enum.Parse<DataTypeEm>(xElement.GetAttribute("type")!);
        // Only the exact text "1" sets the flag, so a missing attribute or any other value leaves
        // it false.
        this.IsSingleRow = xElement.GetAttribute("singlerow") is string v && v == "1";
        this.NestedFields = xElement
                            .GetChildren("field")
                            .Select(f => new XCollectionField(f))
                            .ToList();
    }

    public string Name { get; }
    public DataTypeEm Type { get; }
    public bool IsSingleRow { get; }
    public IEnumerable<XCollectionField> NestedFields { get; }
}
