/*
 * Reads a Data stage on top of the shared variable parsing, adding its initial value and exposure
 * setting.
 */
using Helpers;
using SherpaCore.Models;
using System.Xml.Linq;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XData : XVar
{
    public XData(in XElement xElement, in XSubsheet xSubsheet, in int index)
        : base(xElement, xSubsheet, index)
    {
        Should.True(() => this.Type == StageTypesEm.Data);

        // A plain "initialvalue" child wins over "initialvalueenc", and only the first one found
        // is read.
        string? initialValue = (xElement.GetChild("initialvalue") ?? xElement.GetChild("initialvalueenc"))?.InnerXml(tryUrlDecode: true);
        string? exposureX = xElement.GetChild("exposure")?.InnerXml();
        // A missing "exposure" child means None, and otherwise the element text is converted to
        // the enum.
        StageExposureTypeEm exposure =
            exposureX is null
                ? StageExposureTypeEm.None
                : exposureX.ToEnum<StageExposureTypeEm>();

        // For non-text types an empty initial value becomes null, so only text variables keep ""
        // as a real value.
        if(this.DataType != DataTypeEm.text && string.IsNullOrEmpty(initialValue))
        {
            initialValue = null;
        }

        this.InitialValue = initialValue;
        this.Exposure = exposure;
    }

    public string? InitialValue { get; }
    public StageExposureTypeEm Exposure { get; }
}
