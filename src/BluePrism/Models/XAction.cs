/*
 * Represents an action stage read from XML. The base XStage is built first, and then the
 * constructor asserts that the stage type is Action. It reads the "object" and "action" attributes
 * of the "resource" child into an ActionResource, passing both through MakeValidFilename. ToString
 * and PrintMembers follow the record printing pattern, adding Resource after the base members.
 */
using System;
using System.Text;
using System.Xml.Linq;
using static Helpers.Should;
using static Helpers.FileHelper;
using static Helpers.XmlHelper;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XAction : XStage
{
    public XAction(
        XElement xElement,
        XSubsheet xSubsheet,
        int index
        ) : base(xElement, xSubsheet, index)
    {
        // Base construction has already set Type, so the check can run here.
        True(() => Type == StageTypesEm.Action);

        var xResource = GetChild(Element, "resource");

        // Both values are stored only after MakeValidFilename, not as raw XML text.
        Resource = new ActionResource(
            xResource.GetAttribute("object").MakeValidFilename(),
            xResource.GetAttribute("action").MakeValidFilename());
    }

    public override string ToString()
    {
        var sb = new StringBuilder();
        sb.Append("XAction");
        sb.Append(" { ");
        if (PrintMembers(sb)) sb.Append(' ');
        sb.Append('}');
        return sb.ToString();
    }

    public ActionResource Resource { get; }

    protected override bool PrintMembers(StringBuilder builder)
    {
        // A separator is added only when the base printed something, which avoids a leading comma.
        if (base.PrintMembers(builder)) builder.Append(", ");
        builder.Append("Resource = ");
        builder.Append(Resource);
        return true;
    }
}

/// <summary>
/// Record represents XML-element 'resources' within 'action' element
/// </summary>
public record ActionResource(string Object, string Action);
