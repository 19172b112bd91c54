/*
 * Turns "stage" elements of a process XML document into immutable stage records and treats the
 * stages as a graph joined by Guid links. Create reads the type attribute, picks the subsheet and
 * hands the element to the matching subclass constructor, and the base constructor reads the
 * fields shared by all stages. GetParents and GetChildren follow the links within a stage
 * collection the caller supplies, and DeepVisitChildrenWhile walks them depth-first.
 * ReplaceDerivedIds changes links by building copies with with-expressions, so callers must keep
 * the returned instance.
 */
using System.Collections;
using System.Xml.Linq;
using Helpers;
using System.Web;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XStage : XBase
{


    /// <summary>
    /// Enum.Parse throws if the type attribute is not a StageTypesEm name. Only Collection stages
    /// receive the context, and any type not listed here becomes a plain XStage.
    /// </summary>
    public static XStage Create(in XElement xElement, in IReadOnlyDictionary<Guid, XSubsheet> subsheetsDic, in XSubsheet xMainSubsheet, in int index, in ConvertContext context)
    {
        Should.True(xElement.Name.LocalName == "stage");
        var type = Enum.Parse<StageTypesEm>(xElement.GetAttribute("type"));
        var subsheetid = xElement.GetChild("subsheetid")?.InnerXml();
        // A stage with no subsheetid child belongs to the main subsheet. An id that is not a key
        // in subsheetsDic makes the dictionary indexer throw KeyNotFoundException.
        var subsheet = subsheetid is null ? xMainSubsheet : subsheetsDic[Guid.Parse(subsheetid)];


        return type switch
        {
            StageTypesEm.Data => new XData(xElement, subsheet, index),
            StageTypesEm.Collection => new XCollection(xElement, subsheet, index, in context),
            StageTypesEm.Block => new XBlock(xElement, subsheet, index),
            StageTypesEm.Decision => new XDecision(xElement, subsheet, index),
            StageTypesEm.Action => new XAction(xElement, subsheet, index),
            StageTypesEm.Code => new XCode(xElement, subsheet, index),
            StageTypesEm.Navigate => new XNavigate(xElement, subsheet, index),
            StageTypesEm.ChoiceStart => new XChoiceStart(xElement, subsheet, index),
            StageTypesEm.WaitStart => new XWaitStart(xElement, subsheet, index),
            StageTypesEm.Process => new XProcessStage(xElement, subsheet, index),
            StageTypesEm.Read => new XRead(xElement, subsheet, index),
            StageTypesEm.Write => new XWrite(xElement, subsheet, index),
            StageTypesEm.ProcessInfo => new XProcessInfo(xElement, subsheet, index),
            _ => new XStage(xElement, subsheet, index),
        };
    }

    /// <summary>
    /// Hashing uses only Stageid, so stages with the same id land in the same HashSet bucket.
    /// Equals is still the record's generated member-by-member comparison.
    /// </summary>
    public override int GetHashCode()
    {
        return Stageid.GetHashCode();
    }


    /// <summary>
    /// The name is HTML-encoded so that quotes, ampersands and angle brackets keep the attribute
    /// valid. A null stageId gets a fresh id. The type is written with the enum's ToString, so the
    /// constructor's Enum.Parse reads it back.
    /// </summary>
    protected static XElement createStageXElement(in Guid subsheetid, in StageTypesEm stageType, in string? name = null, in Guid? stageId = null)
    {
        var stageXmlText =
            $"""
                <stage stageid="{stageId ?? MyGuid.NewGuid()}" name="{(name is null ? "" : HttpUtility.HtmlEncode(name))}" type="{stageType}">
                    <subsheetid>{subsheetid}</subsheetid>
                    <display x="0" y="0"/>
                </stage>
                """;

        return XElement.Parse(stageXmlText);
    }

    protected XStage(XElement xElement, XSubsheet xSubsheet, int index) : base(xElement)
    {
        Name = xElement.GetAttribute("name");
        Type = Enum.Parse<StageTypesEm>(xElement.GetAttribute("type"));
        Stageid = Guid.Parse(xElement.GetAttribute("stageid"));

        // NextId and OnSuccessId both start from the onsuccess child and are null when it is
        // absent. Subclasses or callers can set them separately through init.
        NextId = OnSuccessId = xElement.GetChild("onsuccess")?.InnerXml() is { } onsuccess ? Guid.Parse(onsuccess) : null;
        var displayX = xElement.GetChild("display");
        // Two layouts are accepted: a single display child, or four separate displayx, displayy,
        // displaywidth and displayheight children. int.Parse throws if any of those four holds
        // text that is not an integer.
        if (displayX is null)
        {
            var displayXInt = int.Parse(xElement.GetChild("displayx").InnerXml());
            var displayYInt = int.Parse(xElement.GetChild("displayy").InnerXml());
            var displayWidthInt = int.Parse(xElement.GetChild("displaywidth").InnerXml());
            var displayHeightInt = int.Parse(xElement.GetChild("displayheight").InnerXml());
            Display = new Display(displayXInt, displayYInt, displayWidthInt, displayHeightInt);
        }
        else
        {
            Display = Display.Create(xElement.GetChild("display"));
        }
        Subsheet = xSubsheet;
        GroupId = xElement.GetChild("groupid")?.InnerXml() is { } groupid ? Guid.Parse(groupid) : null;
        Index = index;
    }

    public String Name { get; }
    public StageTypesEm Type { get; }
    public Guid Stageid { get; }
    public string Stageid_str => Stageid.ToString();
    public XSubsheet Subsheet { get; }
    public Guid? GroupId { get; }
    public Display Display { get; }
    public int Index { get; }
    public Guid? OnSuccessId { get; init; }
    public string? OnSuccessId_str => OnSuccessId?.ToString();
    public Guid? NextId { get; init; }
    public string? NextId_str => NextId?.ToString();
    public XBlock? Block { get; init; }
    /// <summary>
    /// Defaults to true unless set through an object initializer or a with-expression.
    /// </summary>
    public bool IsNativeId { get; init; } = true;

    /// <summary>
    /// Gives an empty list when the inputs or outputs container is missing. Select is lazy, so new
    /// XParam objects are built each time the result is enumerated.
    /// </summary>
    private IEnumerable<XParam> _getParams(in bool isInput)
    {
        var inputsOutputs = Element.GetChild(isInput ? "inputs" : "outputs");
        return inputsOutputs?.GetChildren(isInput ? "input" : "output").Select(x => new XParam(x)) ?? new List<XParam>();
    }

    public IEnumerable<XParam> GetInputs() => _getParams(isInput: true);
    public IEnumerable<XParam> GetOutputs() => _getParams(isInput: false);

    /// <summary>
    /// Scans every given stage and keeps those with an outgoing link to this stage. Which links
    /// count depends on the subtype: decisions check only their true and false ids; choice and wait
    /// starts check NextId and each choice's OnTrueId; the two try/catch types check NextId and
    /// ErrorId; all others check NextId or OnSuccessId.
    /// </summary>
    public IEnumerable<XStage> GetParents(in IEnumerable<XStage> xStages)
    {
        var stages = new HashSet<XStage>();
        foreach (var xStage in xStages)
        {
            switch (xStage)
            {
                case XDecision xDecision:
                    if (xDecision.OnTrueId == Stageid || xDecision.OnFalseId == Stageid)
                    {
                        stages.Add(xStage);
                    }
                    break;
                case XChoiceStart xChoiceStart:
                    if (xStage.NextId == Stageid || xChoiceStart.Choices.Any(x => x.OnTrueId == Stageid))
                    {
                        stages.Add(xStage);
                    }
                    break;
                case XWaitStart xWaitStart:
                    if (xStage.NextId == Stageid || xWaitStart.Choices.Any(x => x.OnTrueId == Stageid))
                    {
                        stages.Add(xStage);
                    }
                    break;
                case XSherpaTryCatchContainer xTryCatch:
                    if (xStage.NextId == Stageid || xTryCatch.ErrorId == Stageid)
                    {
                        stages.Add(xStage);
                    }
                    break;
                case XTryCatchEntrance xCatchStage:
                    if (xStage.NextId == Stageid || xCatchStage.ErrorId == Stageid)
                    {
                        stages.Add(xStage);
                    }
                    break;
                default:
                    {
                        if (xStage.NextId == Stageid || xStage.OnSuccessId == Stageid)
                        {
                            stages.Add(xStage);
                        }
                        break;
                    }
            }
        }
        return stages;
    }

    /// <summary>
    /// Single resolves each outgoing id, so every referenced id must match exactly one stage in
    /// xStages, or it throws InvalidOperationException. The try/catch cases add ErrorId and NextId
    /// without a null check. The default case follows only OnSuccessId.
    /// </summary>
    public IEnumerable<XStage> GetChildren(in IEnumerable<XStage> xStages)
    {
        var stages = new HashSet<XStage>();
        switch (this)
        {
            case XDecision xDecision:
                // If OnTrueId and OnFalseId are the same id, Single returns the same instance
                // twice, so the set keeps one child.
                if (xDecision.OnTrueId is not null)
                {
                    stages.Add(xStages.Single(x => x.Stageid == xDecision.OnTrueId));
                }

                if (xDecision.OnFalseId is not null)
                {
                    stages.Add(xStages.Single(x => x.Stageid == xDecision.OnFalseId));
                }
                break;
            case XChoiceStart xChoiceStart:
                foreach (var xChoice in xChoiceStart.Choices)
                {
                    stages.Add(xStages.Single(x => x.Stageid == xChoice.OnTrueId));
                }
                if (NextId is not null)
                {
                    stages.Add(xStages.Single(x => x.Stageid == NextId));
                }
                break;
            case XWaitStart xWaitStart:
                foreach (var xChoice in xWaitStart.Choices)
                {
                    stages.Add(xStages.Single(x => x.Stageid == xChoice.OnTrueId));
                }
                if (NextId is not null)
                {
                    stages.Add(xStages.Single(x => x.Stageid == NextId));
                }
                break;
            case XSherpaTryCatchContainer xTryCatch:
                stages.Add(xStages.Single(x => x.Stageid == xTryCatch.ErrorId));
                stages.Add(xStages.Single(x => x.Stageid == NextId));
                break;
            case XTryCatchEntrance xCatchStage:
                stages.Add(xStages.Single(x => x.Stageid == xCatchStage.ErrorId));
                stages.Add(xStages.Single(x => x.Stageid == NextId));
                break;
            default:
                {
                    if (OnSuccessId is not null)
                    {
                        stages.Add(xStages.Single(x => x.Stageid == OnSuccessId));
                    }
                    break;
                }
        }
        return stages;
    }

    /// <summary>
    /// Walks depth-first. It descends into a child only if whileTrue accepts it and its id has not
    /// been seen yet. The single visitedStages set is shared by every recursive call, so cycles
    /// end. The starting stage is never added to the set, so a loop back to it visits it once as a
    /// child. whileTrue is called before the visited check and can run more than once for the same
    /// stage.
    /// </summary>
    public void DeepVisitChildrenWhile(in IEnumerable<XStage> xStages, in Predicate<XStage> whileTrue, HashSet<Guid>? visitedStages = null)
    {
        visitedStages ??= [];
        var childStages = GetChildren(in xStages);
        foreach (var childStage in childStages)
        {
            if (whileTrue(childStage) && !visitedStages.Contains(childStage.Stageid))
            {
                visitedStages.Add(childStage.Stageid);
                childStage.DeepVisitChildrenWhile(in xStages, in whileTrue, visitedStages);
            }
        }
    }

    /// <summary>
    /// Returns a copy in which each link equal to oldId points to newId instead. A null newId
    /// clears the nullable links. Example: a stage parsed with onsuccess X has OnSuccessId = NextId
    /// = X, so ReplaceDerivedIds(X, Y) sets both to Y.
    /// </summary>
    public XStage ReplaceDerivedIds(Guid oldId, Guid? newId)
    {
        var final = this;
        if (this is XDecision xDecision)
        {
            if (xDecision.OnTrueId == oldId)
            {
                final = xDecision with { OnTrueId = newId };
            }
            if (xDecision.OnFalseId == oldId)
            {
                // final is already an XDecision here, either this or the copy made above, so the
                // cast holds and both branches can be rewired.
                final = ((XDecision)final) with { OnFalseId = newId };
            }
            return final;
        }

        if (this is XChoiceStart xChoiceStart && xChoiceStart.Choices.Any(x => x.OnTrueId == oldId))
        {
            final = xChoiceStart with { Choices = xChoiceStart.Choices.Select(x => x.OnTrueId == oldId ? x with { OnTrueId = newId } : x).ToList() };
        }
        if (this is XWaitStart xWaitTimer && xWaitTimer.Choices.Any(x => x.OnTrueId == oldId))
        {
            final = xWaitTimer with { Choices = xWaitTimer.Choices.Select(x => x.OnTrueId == oldId ? x with { OnTrueId = newId } : x).ToList() };
        }
        if (this is XSherpaTryCatchContainer xTryCatch && xTryCatch.ErrorId == oldId)
        {
            // ErrorId is not nullable here, so newId.Value throws InvalidOperationException when
            // newId is null.
            final = (XSherpaTryCatchContainer)final with { ErrorId = newId.Value };
        }
        if (this is XTryCatchEntrance xCatchStage && xCatchStage.ErrorId == oldId)
        {
            final = (XTryCatchEntrance)final with { ErrorId = newId.Value };
        }


        // These checks run on final, so a stage that has both a subtype link and a general link
        // equal to oldId has all of them replaced in one call.
        if (OnSuccessId == oldId)
        {
            final = final with { OnSuccessId = newId };
        }

        if (NextId == oldId)
        {
            final = final with { NextId = newId };
        }


        return final;
    }
}
