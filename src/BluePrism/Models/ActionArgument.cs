using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// Represents an Action Argument of a Stage.
/// </summary>
public record ActionArgument
{
    /// <summary>
    /// Initializes a new ActionArgument object based on <c>id</c> and <c>value</c>.
    /// </summary>
    /// <param name="id"> The id of the argument. Must be valid parameter name</param>
    /// <param name="value">The value of the argument.</param>
    public ActionArgument(string id, string value)
    {
        // ToEnum takes this flag by reference; the flag is not read again after the call.
        var isExist = true;
        // The raw id is converted to an identifier before parsing, so it has to match a
        // ParameterNamesEm member name in that converted form.
        Id = id.ToIdentifier().ToEnum<ParameterNamesEm>(ref isExist);
        Value = value;
    }

    /// <summary>
    /// Gets the Id of the argument
    /// </summary>
    public ParameterNamesEm Id { get; }

    /// <summary>
    /// Gets the value of the argument
    /// </summary>
    public string Value { get; }
}

/// <summary>
/// Represents the action of a step.
/// </summary>
public record XStepAction : XBase
{
    /// <summary>
    /// Initializes a new XStepAction object based on <c>xElement</c> value.
    /// </summary>
    public XStepAction(XElement xElement) : base(in xElement)
    {
        // Only <action> elements are accepted here.
        Should.True(() => xElement.Name.LocalName == "action");

        var isExist = true;
        Id = xElement.GetChild("id")
            .InnerXml()
            .ToEnum<StepActionEm>(ref isExist);


        // A step with no <arguments> child gets an empty list, so Arguments is never null. Each
        // argument is read from its id and value children.
        Arguments = xElement.GetChild("arguments")?
            .GetChildren("argument")
            .Select(x => new ActionArgument(x.GetChild("id").InnerXml(), x.GetChild("value").InnerXml()))
            .ToList() ?? new List<ActionArgument>();
    }

    /// <summary>
    /// Gets the Id.
    /// </summary>
    public StepActionEm Id { get; }

    /// <summary>
    /// Gets the Arguments.
    /// </summary>
    public IEnumerable<ActionArgument> Arguments { get; }
}
