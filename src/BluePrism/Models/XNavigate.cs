using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// Represents a Navigate stage and its steps.
/// </summary>
public record XNavigate : XStage
{
    public XNavigate(XElement xElement, XSubsheet xSubsheet, int index) : base(xElement, xSubsheet, index)
    {
        Should.True(() => Type == StageTypesEm.Navigate);
        // ToList builds each step once, in document order, as XRead and XWrite do.
        Steps = XmlHelper.GetChildren(xElement, "step").Select(x => new XStep(x, this)).ToList();
    }

    public IEnumerable<XStep> Steps { get; }
}
