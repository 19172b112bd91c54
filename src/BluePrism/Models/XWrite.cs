/*
 * Builds a write stage from XML by asserting its type, then turning each step child into a step
 * that refers back to this stage.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using static Helpers.Should;
using static Helpers.XmlHelper;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XWrite : XStage
{
    #region Constructors

    public XWrite(in XElement xElement, in XSubsheet xSubsheet, in int index)
            : base(xElement, xSubsheet, index)
    {
        True(() => Type == StageTypesEm.Write);

        // Passing this is possible here because the base constructor has already run.
        Steps = xElement.GetChildren("step")
            .Select(x => new XWriteStep(x, this)).ToList();
    }

    #endregion

    #region Properties and indexers

    public IEnumerable<XWriteStep> Steps { get; }

    #endregion
}
