using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// Represents a Decision stage: its expression is read by the rule, its two exits here.
/// </summary>
public record XDecision : XStage
{
    public XDecision(XElement xElement, XSubsheet xSubsheet, int index) : base(xElement, xSubsheet, index)
    {
        Should.True(() => Type == StageTypesEm.Decision);

        // A missing exit element leaves that exit unlinked.
        OnTrueId = xElement.GetChild("ontrue")?.InnerXml() is { } onTrue ? Guid.Parse(onTrue) : null;
        OnFalseId = xElement.GetChild("onfalse")?.InnerXml() is { } onFalse ? Guid.Parse(onFalse) : null;
    }

    public Guid? OnTrueId { get; init; }
    public Guid? OnFalseId { get; init; }
}
