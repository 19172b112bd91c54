/*
 * Wraps a generated abort-container stage inside a subsheet, built from a fresh stage element
 * instead of parsed XML.
 */
using System.Xml.Linq;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XSherpaAbortContainer : XStage
{
    public static XSherpaAbortContainer Create(in XSubsheet xSubsheet, in string name = null)
    {
        return new XSherpaAbortContainer(createStageXElement(
                subsheetid: xSubsheet.SubsheetId,
                stageType: StageTypesEm.SherpaAbortContainer, name),
            xSubsheet);
    }

    /// <summary>
    /// The element comes from Create, so there is no source position: index is -1 and IsNativeId is
    /// false.
    /// </summary>
    private XSherpaAbortContainer(XElement xElement, XSubsheet xSubsheet)
        : base(xElement, xSubsheet, index: -1)
    {
        this.IsNativeId = false;
    }
}
