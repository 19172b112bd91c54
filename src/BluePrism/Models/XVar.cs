/*
 * Base for variable stages, reading the "datatype" and "private" children that every derived
 * variable shares.
 */
using Helpers;
using SherpaCore.Models;
using System.Xml.Linq;

namespace BluePrismCnv.Business.BluePrism.Models;

public abstract record XVar : XStage
{
    public XVar(in XElement xElement, in XSubsheet xSubsheet, in int index)
    : base(xElement, xSubsheet, index)
    {
        var dataTypeX = xElement.GetChild("datatype")!;
        var dataType = dataTypeX.InnerXml().ToEnum<DataTypeEm>();

        // Only the presence of a "private" child counts, whatever it contains.
        IsPrivate = xElement.GetChild("private") is not null;
        DataType = dataType;
    }

    public bool IsPrivate { get; }
    public DataTypeEm DataType { get; }
    /// <summary>
    /// Stays None unless a caller sets it with an object initializer.
    /// </summary>
    public ParamDirectionEm ParamDirection { get; init; } = ParamDirectionEm.None;
}
