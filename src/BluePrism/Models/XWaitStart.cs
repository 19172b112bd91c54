/*
 * Builds a wait stage from its XML element. After the base stage is parsed, it asserts the stage
 * type and that there is no success link, then reads the choices and the timeout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using static Helpers.Should;
using static Helpers.XmlHelper;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// Представляет из себя декорацию XStage.
/// </summary>
public record XWaitStart : XStage
{
    #region Constructors

    public XWaitStart(in XElement xElement, in XSubsheet xSubsheet, in int index)
        : base(xElement, xSubsheet, index)
    {
        // These checks run after the base constructor has set Type and OnSuccessId.
        True(() => Type == StageTypesEm.WaitStart);
        True(() => OnSuccessId == null);

        // Lambdas cannot capture an in parameter, so the subsheet is copied to a local before the
        // Select.
        var subsheet = xSubsheet;
        Choices = GetChild(xElement, "choices")
            .GetChildren("choice").Select(x => new XWaitChoice(x, subsheet)).ToList();

        // The timeout is kept as raw inner XML text, not parsed.
        Timeout = GetChild(xElement, "timeout").InnerXml();
    }

    #endregion

    #region Properties and indexers

    public IEnumerable<XWaitChoice> Choices { get; init; }

    public string Timeout { get; }

    #endregion
}
