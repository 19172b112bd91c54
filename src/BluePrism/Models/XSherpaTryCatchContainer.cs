/*
 * Wraps a generated try/catch container stage inside a subsheet, built from a fresh stage element
 * instead of parsed XML.
 */
using System.Xml.Linq;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XSherpaTryCatchContainer : XStage
{
    /// <summary>
    /// When stageId is given it is passed on to createStageXElement, so a caller can fix the
    /// container's id.
    /// </summary>
    public static XSherpaTryCatchContainer Create(in XSubsheet xSubsheet, in string name = null,
        Guid? stageId = null)
    {
        return new XSherpaTryCatchContainer(createStageXElement(
                subsheetid: xSubsheet.SubsheetId,
                stageType: StageTypesEm.SherpaTryCatchContainer, name, stageId),
            xSubsheet);
    }

    private XSherpaTryCatchContainer(XElement xElement, XSubsheet xSubsheet)
    : base(xElement, xSubsheet, index: -1)
    {
        this.IsNativeId = false;
    }

    /// <summary>
    /// Stays null unless a caller sets it with an object initializer after Create.
    /// </summary>
    public Guid? ErrorId { get; init; } = null;
}
