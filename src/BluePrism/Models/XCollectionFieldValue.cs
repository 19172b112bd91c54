/*
 * Holds one field's value inside a collection row, tied to the definition that describes it.
 * Collection-typed fields expand into rows built against the definition's nested fields, and other
 * types keep a single value string.
 */
using Helpers;
using SherpaCore.Models;
using System.Xml.Linq;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XCollectionFieldValue : ICollectionField
{
    public XCollectionFieldValue(in XElement xElement, XCollectionField xField)
    {
        Should.True(xElement.Name.LocalName == "field");
        this.Name = xElement.GetAttribute("name")!;
        this.Field = xField;
        // The type comes from the value element itself, not from xField, and Enum.Parse throws if
        // the text is not a DataTypeEm name.
        this.Type = Enum.Parse<DataTypeEm>(xElement.GetAttribute("type")!);


        if(this.Type == DataTypeEm.collection)
        {
            // Each row is built against the nested fields of the definition, so a definition's
            // nesting has to match the value's nesting.
            this.Rows = xElement
                        .GetChildren("row")
                        .Select(r => new XCollectionRow(r, xField.NestedFields))
                        .ToList();
        }
        else
        {
            this.Value = xElement.GetAttribute("value", true);
        }
    }

    /// <summary>
    /// Builds a placeholder from the definition alone, with a null Value and the empty Rows list
    /// from the initializer.
    /// </summary>
    public XCollectionFieldValue(XCollectionField xField)
    {
        this.Name = xField.Name;
        this.Field = xField;
        this.Type = xField.Type;
        this.Value = null;
    }

    public string Name { get; }
    public DataTypeEm Type { get; }
    public string? Value { get; }
    public XCollectionField? Field { get; set; }
    /// <summary>
    /// Non-collection values keep this empty list rather than null.
    /// </summary>
    public IEnumerable<XCollectionRow> Rows { get; } = new List<XCollectionRow>();
}
