/*
 * Represents a generated try/catch entrance stage in a subsheet, created with index -1 and a
 * non-native id.
 */
using SherpaCore.Models;
using System.Xml.Linq;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XTryCatchEntrance : XStage
{
    public static XTryCatchEntrance Create(in XSubsheet xSubsheet, in string name = null)
    {
        return new XTryCatchEntrance(XStage.createStageXElement(
                subsheetid: xSubsheet.SubsheetId,
                StageTypesEm.TryCatchEntrance, name),
            xSubsheet);
    }

    private XTryCatchEntrance(XElement xElement, XSubsheet xSubsheet)
        : base(xElement, xSubsheet, index: -1)
    {
        this.IsNativeId = false;
    }

    /// <summary>
    /// Both properties are set only through object initializers, and TryBlock stays null if none is
    /// given.
    /// </summary>
    public XBlock? TryBlock { get; init; } = null;
    public Guid ErrorId { get; init; }
}
