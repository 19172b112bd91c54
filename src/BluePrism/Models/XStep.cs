using System;
using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// Represents a step from a stage.
/// </summary>
public record XStep : XBase
{
    /// <summary>
    /// Initializes a new XStep object based on <c>xElement</c> value.
    /// </summary>
    public XStep(XElement xElement, XStage xStage) : base(in xElement)
    {
        Should.True(() => xElement.Name.LocalName == "step");

        StageOwner = xStage;

        var element = xElement.GetChild("element");


        // Guid.Parse throws if the element id is not a well-formed GUID.
        ElementId = Guid.Parse(element.GetAttribute("id", true));

        // Action stays null when the step has no <action> child.
        Action = xElement.GetChild("action") is { } xElementAction ? new XStepAction(xElementAction) : null;
        // StepElement is built only when the owning process has an Application. Otherwise it stays
        // null.
        if (xStage.Subsheet.Process.Application is { })
        {
            StepElement = new XAppElementWithParameter(in element, xStage.Subsheet);
        }
    }

    /// <summary>
    /// Gets the StageOwner.
    /// </summary>
    public XStage StageOwner { get; }

    /// <summary>
    /// Gets the ElementId.
    /// </summary>
    public Guid ElementId { get; }

    /// <summary>
    /// Gets the StepElement.
    /// </summary>
    public XAppElementWithParameter? StepElement { get; }

    /// <summary>
    /// Gets the Action.
    /// </summary>
    public XStepAction? Action { get; }
}
