namespace BluePrismCnv.Business.BluePrism.Models;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Helpers;
using SherpaCore.Models;

public record XProcess : XBase
{
    private readonly XApplication? _application;
    private readonly string _name;
    private readonly string _version;
    private readonly string _bpVersion;
    private readonly string? _narrative;
    private readonly bool? _byRefCollection;
    private readonly Guid? _preferredId;
    private readonly XObject? _object;
    private readonly BusinessObjectRunModeEm? _objectRunMode;
    private readonly string _type;

    /// <summary>
    /// Child elements of the process element skipped entirely when building the model.
    /// </summary>
    private static readonly IReadOnlyCollection<string> ignoreElements =
        new ReadOnlyCollection<string>(new List<string> { "view", "preconditions", "endpoint" });

    /// <summary>
    /// Stage types that are never placed inside a block by assignBlocksHelper.
    /// </summary>
    public static readonly IEnumerable<StageTypesEm> ConvertIgnoredStageTypes =
        new HashSet<StageTypesEm> { StageTypesEm.Data, StageTypesEm.Collection, StageTypesEm.ProcessInfo, StageTypesEm.SubSheetInfo, StageTypesEm.Block };

    /// <summary>
    /// Produce a new <see cref="XProcess"/> from a given <see cref="XElement"/>
    /// </summary>
    /// <param name="xRoot">This must be an XML element of type process, typically retrieved as the root of an XML document of type releaseProcesses</param>
    /// <param name="xObject">The object (within the <see cref="ObjectsLib"/>) assosconted with this process. Will be <see langword="null"/> if this <see cref="XProcess"/> isn't an object.</param>
    /// <param name="isCreateForStatisticsOnly">If <see langword="true"/> so, produce a simple <see cref="XProcess"/> model for statistics purposes only, otherwise produce the model a model for conversion purposes</param>
    /// <param name="context"></param>
    /// <returns>A new <see cref="XProcess"/> initialised from the provided <paramref name="xRoot"/></returns>
    public static XProcess Create(in XElement xRoot, in XObject? xObject, in ConvertContext context, in bool isCreateForStatisticsOnly)
    {
        var result = createShallow(in xRoot, in xObject, in isCreateForStatisticsOnly, context);
        if(!isCreateForStatisticsOnly)
        {
            if(xObject is not null)
            {
                Helpers.Should.True(xObject.Name == result._name);
                // An existing object library is returned as read, with none of the rewrite passes
                // or compilation. Only a new library has its pages registered and its code
                // compiled.
                if (!xObject.LibInfo.IsNew)
                {
                    return result;
                }
                else
                {
                    // Every subsheet name becomes a page in the new library. Main is included only
                    // if it owns stages.
                    foreach(var xSubsheet in result.SubsheetsDic.Values)
                    {
                        xObject.LibInfo.AddPageByName(xSubsheet.Name);
                    }
                }
            }
            // The order of these passes matters. Anchors and resumes are bypassed, and loop, wait
            // and choice ends are folded into their starts, before blocks are assigned. Blocks
            // must be assigned before recover stages are resolved, because that pass reads Block
            // on every stage. Each pass returns a new dictionary and leaves its input untouched.
            var cancellation = context.Cancellation;
            var withParamDirections = markParamDirectionsHelper(result.StagesDic, in cancellation);
            var withoutAnchors = removeAnchorHelper(x => x.Type == StageTypesEm.Anchor, in withParamDirections, in cancellation);
            var withoutLoopEnds = foldLoopEndsHelper(in withoutAnchors, in cancellation);
            var withoutWaitEnds = foldWaitEndsHelper(in withoutLoopEnds, in cancellation);
            var withoutChoiceEnds = foldChoiceEndsHelper(in withoutWaitEnds, in cancellation);
            var withoutResumes = bypassResumesHelper(in withoutChoiceEnds, in cancellation);
            var withBlocks = assignBlocksHelper(in withoutResumes, in cancellation);
            result.StagesDic = resolveRecoverStageHelper(in withBlocks, result.SubsheetsDic, context.AddMessageToLog, in cancellation);
            if (!isCreateForStatisticsOnly && result.HasDll)
            {
                string code;

                if (result.ProcessInfo.Language == ExpressionLangEm.cs)
                {
                    code = ProcessCompiler.CompileCsCode(in result, in context);
                }
                else
                {
                    // Any language other than C# is expected to be VB. The assertion fails
                    // otherwise.
                    Helpers.Should.True(() => result.ProcessInfo.Language == ExpressionLangEm.vb);
                    code = ProcessCompiler.CompileVbCode(in result, in context);
                }
                // `code` holds the path of the built dll, not source. Only objects record it as a
                // library page. A process keeps the dll in the project folder.
                if (result.Object is not null)
                {
                    var pageInfo = new LPageInfo(in code);
                    result.Object.LibInfo.AddPage(in pageInfo);
                }
            }
        }

        return result;
    }

    private XProcess(in XElement xElement, in XObject? xObject, in bool isCreateForStatisticsOnly) : base(in xElement)
    {
        Helpers.Should.True(xElement.Name.LocalName == "process");

        string name = Helpers.XmlHelper.GetAttribute(xElement, "name");
        // The name is made file-safe because it names the saved .cs/.vb and .dll files and feeds
        // ClassIdentifier.
        _name = Helpers.FileHelper.MakeValidFilename(name);

        _version = Helpers.XmlHelper.GetAttribute(xElement, "version");

        _bpVersion = Helpers.XmlHelper.GetAttribute(xElement, "bpversion");

        _narrative = Helpers.XmlHelper.GetAttribute(xElement, "narrative", isOptional: true);

        string byRefCollection = Helpers.XmlHelper.GetAttribute(xElement, "byrefcollection");
        // bool.Parse accepts only "true" or "false", ignoring case, and throws FormatException
        // otherwise. Likewise Guid.Parse and Enum.Parse below throw on values they cannot read,
        // and Enum.Parse is case-sensitive.
        _byRefCollection = byRefCollection is not null ? bool.Parse(byRefCollection) : null;

        string preferredId = Helpers.XmlHelper.GetAttribute(xElement, "preferredid");
        _preferredId = preferredId is not null ? Guid.Parse(preferredId) : null;

        _object = xObject;

        string runMode = Helpers.XmlHelper.GetAttribute(xElement, "runmode");
        _objectRunMode = runMode is not null ? Enum.Parse<BusinessObjectRunModeEm>(runMode) : null;

        _type = Helpers.XmlHelper.GetAttribute(xElement, "type");

        // The application definition is read only for new, non-VBO objects in conversion mode. In
        // every other case Application stays null.
        if (!isCreateForStatisticsOnly && xObject is not null && xObject.LibInfo.IsNew && !xObject.LibInfo.IsVbo)
        {
            XElement? xAppDef = Helpers.XmlHelper.GetChild(xElement, "appdef");
            _application = xAppDef is not null ? new XApplication(xAppDef) : null;
        }
    }

    /// <summary>
    /// Create the "Shallow" or "Stage-less" part of the <see cref="XProcess"/> from the given <see cref="XElement"/>
    /// </summary>
    /// <remarks>
    /// This method produces properties for members <see cref="ProcessInfo"/> and <see cref="StagesDic"/>
    /// </remarks>
    /// <param name="xRoot">This must be an XML element of type process, typically retrieved as the root of an XML document of type releaseProcesses</param>
    /// <param name="xObject">The object (within the <see cref="ObjectsLib"/>) assosconted with this process. Will be <see langword="null"/> if this <see cref="XProcess"/> isn't an object.</param>
    /// <param name="isCreateForStatisticsOnly">If <see langword="true"/> so, produce a simple <see cref="XProcess"/> model for statistics purposes only, otherwise produce the model a model for conversion purposes</param>
    /// <param name="context"></param>
    /// <returns>A new <see cref="XProcess"/> initialised from the provided <paramref name="xRoot"/></returns>
    internal static XProcess createShallow(in XElement xRoot, in XObject? xObject, in bool isCreateForStatisticsOnly, ConvertContext context)
    {
        var result = new XProcess(in xRoot, in xObject, in isCreateForStatisticsOnly);
        var xChildren = xRoot.Elements().Where(x => !ignoreElements.Contains(x.Name.LocalName)).ToList();
        // ToDictionary throws ArgumentException if two subsheets share a SubsheetId.
        var subsheetsDic = xChildren.Where(x => x.Name.LocalName == "subsheet").Select(x => XSubsheet.Create(in x, in result, in context)).ToDictionary(x => x.SubsheetId);
        if (xObject is not null)
        {
            // An object's XML must not declare a subsheet under MainId, because Main is created
            // separately below.
            Helpers.Should.False(() => subsheetsDic.ContainsKey(XSubsheet.MainId));
            // For an existing, non-new object in conversion mode, the model stops here.
            // ProcessInfo, StagesDic and SubsheetsDic stay null, and GetUsedObjectsNames falls
            // back to the library's dependency list.
            if (!xObject.LibInfo.IsNew && !isCreateForStatisticsOnly)
            {
                return result;
            }
        }
        // create the "Main" subsheet (note that it isn't contained in the subsheets dictionary)
        XSubsheet xMainSubsheet = XSubsheet.CreateMain(in result, null);
        // `stages` is a lazy query. Each enumeration calls XStage.Create again for every element,
        // so the ProcessInfo taken by Single and the stages grouped below come from separate
        // passes. The index i is the element's position among the stage elements.
        var stages = xChildren.Where(x => x.Name.LocalName == "stage").Select((x, i) => XStage.Create(in x, subsheetsDic, in xMainSubsheet, in i, in context));
        // Single throws unless there is exactly one ProcessInfo stage. That stage is kept apart
        // and left out of StagesDic.
        result.ProcessInfo =(XProcessInfo)stages.Single(x => x.Type == StageTypesEm.ProcessInfo);
        var stagesDic = stages
            // Ignore the process-info stage
            .Where(x => x.Type != StageTypesEm.ProcessInfo)
            .GroupBy(x => x.Subsheet.SubsheetId)
            .ToDictionary(g => g.Key, g => g.ToList().AsEnumerable());
        // Main is registered as a subsheet only when at least one stage belongs to it. That keeps
        // SubsheetsDic and StagesDic keyed by the same pages.
        if(stagesDic.ContainsKey(xMainSubsheet.SubsheetId))
        {
            // add the unique ID as a genuine key into the stage list, upon successfully checking that it holds at least one stage (this could occur if the main subsheet isn't being used)
            subsheetsDic.Add(xMainSubsheet.SubsheetId, xMainSubsheet);
        }
        result.SubsheetsDic = subsheetsDic;
        result.StagesDic = stagesDic;
        return result;
    }

    internal static IReadOnlyDictionary<Guid, IEnumerable<XStage>> markParamDirectionsHelper(in IReadOnlyDictionary<Guid, IEnumerable<XStage>> stagesDic, in Helpers.ICancellationCheck cancellation)
    {
        var result = new Dictionary<Guid, IEnumerable<XStage>>();
        foreach (var kv in stagesDic)
        {
            cancellation.Check();
            List<XStage> xStages = kv.Value.ToList();
            // Each page is expected to have a Start and an End stage. A page missing either throws
            // NullReferenceException on the next line.
            XStage xStart = xStages.FirstOrDefault(x => x.Type == StageTypesEm.Start)!;
            List<string> inputParamsNames = xStart.GetInputs().Select(p => p.Stage).ToList();
            XStage xEnd = xStages.FirstOrDefault(x => x.Type == StageTypesEm.End)!;
            List<string> outputParamsNames = xEnd.GetOutputs().Select(p => p.Stage).ToList();
            if (inputParamsNames.Count == 0 && outputParamsNames.Count == 0)
            {
                result.Add(kv.Key, xStages);
            }
            else
            {
                var allParamsNames = inputParamsNames.Union(outputParamsNames).ToList();
                // Data and Collection stages named as page parameters are marked with their
                // direction. Input is checked first, so a name that is both input and output
                // becomes IN. Example: inputs {A}, outputs {A, B} gives A as IN and B as OUT.
                // Stage order is preserved.
                xStages = xStages.Select(xStage =>
                        xStage.Type is StageTypesEm.Data or StageTypesEm.Collection && allParamsNames.Contains(xStage.Name)
                            ? xStage.Type == StageTypesEm.Collection ?
                                      (XStage)(((XCollection)xStage) with { ParamDirection = inputParamsNames.Contains(xStage.Name) ? ParamDirectionEm.IN : ParamDirectionEm.OUT }) :
                                      ((XData)xStage) with { ParamDirection = inputParamsNames.Contains(xStage.Name) ? ParamDirectionEm.IN : ParamDirectionEm.OUT }
                            : xStage)
                        .ToList();
                result.Add(kv.Key, xStages);
            }
        }

        return result;
    }

    /// <summary>
    /// Bypasses every stage matching activityFunc. Each parent's link is pointed straight at the
    /// bypassed stage's on-success target. Chains resolve one stage per pass. Example: P→A1→A2→X
    /// first gives P→A2, then P→X.
    /// </summary>
    internal static IReadOnlyDictionary<Guid, IEnumerable<XStage>> removeAnchorHelper(in Func<XStage, bool> activityFunc, in IReadOnlyDictionary<Guid, IEnumerable<XStage>> stagesDic, in Helpers.ICancellationCheck cancellation)
    {
        var result = new Dictionary<Guid, IEnumerable<XStage>>();
        foreach (var kv in stagesDic)
        {
            cancellation.Check();
            var xStages = kv.Value.ToList();
            var xAnchor = xStages.FirstOrDefault(activityFunc);
            while (xAnchor is not null)
            {
                // remove the found Anchor stage
                xStages.Remove(xAnchor);

                var xParents = xAnchor.GetParents(xStages);
                foreach (XStage xParent in xParents)
                {
                    // replace a parent's NextId or OnSuccessId with the Anchor's OnSuccessId (a direct connection instead of using the anchor as a go-between)
                    // Stages are immutable records, so a patched copy is swapped in by matching
                    // Stageid.
                    xStages.ReplaceItem(x => x.Stageid == xParent.Stageid, xParent.ReplaceDerivedIds(xAnchor.Stageid, xAnchor.OnSuccessId));
                }
                // The search is repeated on the list after each removal, because patched parents
                // were replaced by new record copies. The loop ends since every pass removes one
                // stage.
                xAnchor = xStages.FirstOrDefault(activityFunc);
            }
            result.Add(kv.Key, xStages);
        }
        return result;
    }
    internal static IReadOnlyDictionary<Guid, IEnumerable<XStage>> foldLoopEndsHelper(in IReadOnlyDictionary<Guid, IEnumerable<XStage>> stagesDic, in Helpers.ICancellationCheck cancellation)
    {
        var result = new Dictionary<Guid, IEnumerable<XStage>>();
        foreach (var kv in stagesDic)
        {
            cancellation.Check();
            var xStages = kv.Value.ToList();
            // Folds each loop end into its loop start. Links into the loop end now go back to the
            // loop start, and the loop start's NextId becomes the exit path. The Single lookup
            // throws unless exactly one loop start shares the end's GroupId.
            XStage? xLoopEnd = xStages.FirstOrDefault(x => x.Type == StageTypesEm.LoopEnd);
            // if a loop end was found, then create the derived replacement stage
            while (xLoopEnd is not null)
            {
                // remove the found 'loop end'
                xStages.Remove(xLoopEnd);

                // find the loop's 'loop start'
                XStage xLoopStart = xStages.Single(x => (x.Type == StageTypesEm.LoopStart) && (x.GroupId == xLoopEnd.GroupId));

                // patch parent stages with the 'loop end's on-success Stage ID, but keep its identity in the on-success of its child stage, as they will now reference the loop start
                var xParents = xLoopEnd.GetParents(xStages);
                foreach (XStage xParent in xParents)
                {
                    xStages.ReplaceItem(x => x.Stageid == xParent.Stageid, xParent.ReplaceDerivedIds(xLoopEnd.Stageid, xLoopStart.Stageid));
                }

                // patch the 'loop start's 'next' with the 'loop end's on-success
                xStages.ReplaceItem(x => x.Stageid == xLoopStart.Stageid, xLoopStart with { NextId = xLoopEnd.OnSuccessId });

                // next loop (while loop)
                xLoopEnd = xStages.FirstOrDefault(x => x.Type == StageTypesEm.LoopEnd);
            }
            result.Add(kv.Key, xStages);
        }
        return result;
    }

    internal static IReadOnlyDictionary<Guid, IEnumerable<XStage>> foldWaitEndsHelper(in IReadOnlyDictionary<Guid, IEnumerable<XStage>> stagesDic, in Helpers.ICancellationCheck cancellation)
    {
        var result = new Dictionary<Guid, IEnumerable<XStage>>();
        foreach (var kv in stagesDic)
        {
            cancellation.Check();
            var xStages = kv.Value.ToList();
            // Folds each wait end into its wait start in the same way as loop ends. Here both
            // NextId and OnSuccessId of the wait start take the wait end's on-success target.
            XStage? xWaitEnd = xStages.FirstOrDefault(x => x.Type == StageTypesEm.WaitEnd);
            // if a wait end was found, then create the derived replacement stage
            while (xWaitEnd is not null)
            {
                // remove the found 'wait end'
                xStages.Remove(xWaitEnd);

                // find the wait's 'wait start'
                XStage xWaitStart = xStages.Single(x => (x.Type == StageTypesEm.WaitStart) && (x.GroupId == xWaitEnd.GroupId));

                // patch parent stages with the 'wait end's on-success Stage ID, but keep its identity in the on-success of its child stage, as they will now reference the wait start
                var xParents = xWaitEnd.GetParents(xStages);
                foreach (XStage xParent in xParents)
                {
                    xStages.ReplaceItem(x => x.Stageid == xParent.Stageid, xParent.ReplaceDerivedIds(xWaitEnd.Stageid, xWaitStart.Stageid));
                }

                // patch the 'wait start's 'next' and on-success with the 'wait end's on-success
                xStages.ReplaceItem(x => x.Stageid == xWaitStart.Stageid, xWaitStart with { NextId = xWaitEnd.OnSuccessId, OnSuccessId = xWaitEnd.OnSuccessId });

                // next loop (while loop)
                xWaitEnd = xStages.FirstOrDefault(x => x.Type == StageTypesEm.WaitEnd);
            }
            result.Add(kv.Key, xStages);
        }
        return result;
    }

    internal static IReadOnlyDictionary<Guid, IEnumerable<XStage>> foldChoiceEndsHelper(in IReadOnlyDictionary<Guid, IEnumerable<XStage>> stagesDic, in Helpers.ICancellationCheck cancellation)
    {
        var result = new Dictionary<Guid, IEnumerable<XStage>>();
        foreach(var kv in stagesDic)
        {
            cancellation.Check();
            var xStages = kv.Value.ToList();
            // Folds each choice end into its choice start, whose NextId becomes the path taken
            // after the choice. The Single lookup requires exactly one XChoiceStart with the same
            // GroupId.
            XStage? xChoiceEnd = xStages.FirstOrDefault(x => x.Type == StageTypesEm.ChoiceEnd);
            // if a choice end was found, create the replacement stage
            while (xChoiceEnd is not null)
            {
                // remove the found 'choice end'
                xStages.Remove(xChoiceEnd);

                // find the choice's 'choice start'
                XChoiceStart xChoiceStart = (XChoiceStart)xStages.Single(x => (x is XChoiceStart) && (x.GroupId == xChoiceEnd.GroupId));

                // make sure nothing links to the 'choice end'
                var xParents = xChoiceEnd.GetParents(xStages);
                // Choice branches must not link to the choice end, because it is removed without
                // rewiring any parent.
                Helpers.Should.True(() => xParents.Count() == 0);

                xStages.ReplaceItem(x => x.Stageid == xChoiceStart.Stageid, xChoiceStart with { NextId = xChoiceEnd.OnSuccessId });

                // next loop (while loop)
                xChoiceEnd = xStages.FirstOrDefault(x => x.Type == StageTypesEm.ChoiceEnd);
            }
            result.Add(kv.Key, xStages);
        }
        return result;
    }

    internal static IReadOnlyDictionary<Guid, IEnumerable<XStage>> bypassResumesHelper(in IReadOnlyDictionary<Guid, IEnumerable<XStage>> stagesDic, in Helpers.ICancellationCheck cancellation)
    {
        var result = new Dictionary<Guid, IEnumerable<XStage>>();
        foreach (var kv in stagesDic)
        {
            cancellation.Check();
            var xStages = kv.Value.ToList();
            // Resume stages are bypassed like anchors: parents link straight to the resume's
            // on-success target.
            XStage? xResume = xStages.FirstOrDefault(x => x.Type == StageTypesEm.Resume);
            while (xResume is not null)
            {
                xStages.Remove(xResume);
                var xParents = xResume.GetParents(xStages);
                foreach (XStage? xParent in xParents)
                {
                    xStages.ReplaceItem(x => x.Stageid == xParent.Stageid, xParent.ReplaceDerivedIds(xResume.Stageid, xResume.OnSuccessId));
                }
                xResume = xStages.FirstOrDefault(x => x.Type == StageTypesEm.Resume);
            }
            result.Add(kv.Key, xStages);
        }
        return result;
    }

    internal static IReadOnlyDictionary<Guid, IEnumerable<XStage>> assignBlocksHelper(in IReadOnlyDictionary<Guid, IEnumerable<XStage>> stagesDic, in Helpers.ICancellationCheck cancellation)
    {
        var result = new Dictionary<Guid, IEnumerable<XStage>>();
        foreach (var kv in stagesDic)
        {
            cancellation.Check();
            var xBlocks = kv.Value.Where(x => x.Type == StageTypesEm.Block).Cast<XBlock>();
            if (xBlocks.Count() > 0)
            {
                // ToDictionary throws if two stages on a page share a Stageid. Pages without
                // blocks are passed through unchanged.
                var stagesById = kv.Value.ToDictionary(x => x.Stageid);
                // Stages of the ignored types never get a block. Each other stage joins the first
                // block in page order whose display area contains its own, so overlapping blocks
                // favour the earlier one. IsContain(...).Value throws InvalidOperationException if
                // it yields null.
                foreach (var xStage in kv.Value.Where(x => !ConvertIgnoredStageTypes.Contains(x.Type)))
                {
                    // attach the stage to the first block whose area contains it
                    XBlock? xBlock = xBlocks.FirstOrDefault(b => b.Display.IsContain(xStage.Display).Value);
                    if (xBlock is not null)
                    {
                        stagesById[xStage.Stageid] = xStage with { Block = xBlock };
                    }
                }
                result.Add(kv.Key, stagesById.Values.ToList());
            }
            else
            {
                result.Add(kv.Key, kv.Value);
            }
        }
        return result;
    }

    /// <summary>
    /// Turns every Recover stage on each page into explicit try/catch containers. A Recover outside
    /// any block becomes the page's single global try/catch. A Recover inside a block wraps that
    /// block's entrances and exits. Recover stages never reach the result.
    /// </summary>
    internal static IReadOnlyDictionary<Guid, IEnumerable<XStage>> resolveRecoverStageHelper(in IReadOnlyDictionary<Guid, IEnumerable<XStage>> stagesDic, in IReadOnlyDictionary<Guid, XSubsheet> subsheetsDic, in Action<MsgLevelEm, string, string, StageEm> addMessageToLog, in Helpers.ICancellationCheck cancellation)
    {
        var result = new Dictionary<Guid, IEnumerable<XStage>>();
        foreach(var kv in stagesDic)
        {
            cancellation.Check();
            XStage? xGlobalRecover = null;
            // Throws KeyNotFoundException if a page id in stagesDic is missing from subsheetsDic.
            // createShallow keeps the two in step by adding Main only when Main owns stages.
            XSubsheet xSubsheet = subsheetsDic[kv.Key];
            var xStages = kv.Value.ToList();
            XStage? xRecover = xStages.FirstOrDefault(x => x.Type == StageTypesEm.Recover);
            // if a 'try/catch' group were found, create the replacement stage
            while (xRecover is not null)
            {
                // a 'recover' must not be linked to by any other stage
                // A Recover may not be the target of any link. It is only reachable as the error
                // path, so it is removed outright rather than bypassed.
                Helpers.Should.True(() => xRecover.GetParents(xStages).Count() == 0);

                // remove the found 'recover'
                xStages.Remove(xRecover);

                //if this Recover stage has a block, it means everything inside the block will be included in a try/catch, else the correspondent try/catch stage must be placed before the recover stage (i.e. new global Recover)
                if (xRecover.Block is null)
                {
                    //ensure the new global recover isn't overriding another global recover
                    if (xGlobalRecover is not null)
                    {
                        // Only one global try/catch can wrap the page's Start. A second block-less
                        // Recover on the same page throws here.
                        throw new Exception($"Page '{xRecover.Subsheet.FullPageName}': detected more than one global recover: {xGlobalRecover.Name} and {xRecover.Name}.");// There can't be more than one global recover. Why?: Because everything will be inside just one try/catch block.
                    }
                    xGlobalRecover = xRecover;
                }
                else
                {
                    XBlock xBlock = xRecover.Block;
                    var xEntrances = xBlock.GetEntrances(xStages);
                    var xStagesInBlock = xBlock.GetInsideStages(xStages);

                    // there aren't connections coming into the block, this means we will handle this case like a global recover but considering the block
                    if (xEntrances.Count() == 0)
                    {
                        //get all children of recover except children outside block
                        var xRecoverChildrenInBlock = new List<XStage>();
                        // Case with no entrances: collect the Recover's descendants that stay
                        // inside the block. The visit stops at the first child outside it. The
                        // other block stages decide which variant is built below.
                        xRecover.DeepVisitChildrenWhile(xStages, x =>
                        {
                            if (x.Block == xBlock)
                            {
                                xRecoverChildrenInBlock.Add(x);
                                return true;
                            }
                            else return false;
                        }, null);
                        var allBlockStagesExceptRecoverChildrenInBlock = xStagesInBlock.Except(xRecoverChildrenInBlock);
                        if(allBlockStagesExceptRecoverChildrenInBlock.Count() > 0)
                        {
                            var xExits = xBlock.GetExits(xStages);
                            //if there aren't any exits, ignore the Recover and find the next one
                            if(xExits.Count() == 0)
                            {
                                //Block consider global recover
                                // A block with no way in and no way out is treated like the page's
                                // global recover. Here the rule is only asserted, not thrown as at
                                // the block-less case.
                                Helpers.Should.True(() => xGlobalRecover == null);
                                xGlobalRecover = xRecover;
                                xRecover = xStages.FirstOrDefault(x => x.Type == StageTypesEm.Recover && x != xGlobalRecover);
                                continue;
                            }
                            else
                            {
                                //find the start
                                XStage? xStart = xStagesInBlock.FirstOrDefault(x => x.Type == StageTypesEm.Start);
                                // The block holds the page's Start, so the try container is put
                                // right after Start. It takes Start's old successors, and its
                                // error path goes to whatever the Recover led to. If no Start is
                                // found in the block, control falls through to the single-stage
                                // handling below.
                                if (xStart is not null)
                                {
                                    string nameWithoutSuffix = "TryCatch: " + xBlock.Name;
                                    XSherpaTryCatchContainer xTryContainer = XSherpaTryCatchContainer.Create(in xSubsheet, nameWithoutSuffix, xRecover.Stageid) with
                                    {
                                        OnSuccessId = xStart.OnSuccessId,
                                        NextId = xStart.NextId,
                                        ErrorId = xRecover.NextId
                                    };

                                    //update start: next and on success
                                    xStages.ReplaceItem(x => x.Stageid == xStart.Stageid, xStart.ReplaceDerivedIds(xStart.OnSuccessId!.Value, xTryContainer.Stageid));

                                    //add container to the stages
                                    xStages.Add(xTryContainer);

                                    //Adding container to exits
                                    addContainerToExits(in xExits, in xSubsheet, in xStages);

                                    //find next recover
                                    xRecover = xStages.FirstOrDefault(x => x.Type == StageTypesEm.Recover && x != xGlobalRecover);
                                    continue;
                                }
                            }
                        }

                        // Reached when the block has no entrances and either has exits but no
                        // Start, or no stages besides the Recover's own chain. At most one such
                        // stage is allowed, otherwise the exception below is raised.
                        Helpers.Should.True(allBlockStagesExceptRecoverChildrenInBlock.Count() <= 1, new Exception($"Page '{xRecover.Subsheet.FullPageName}': something wrong in Block '({xBlock.Name})' with the Recover ('{xRecover.Name}')."));
                        addMessageToLog(MsgLevelEm.Warning, xRecover.Subsheet.FullPageName!, $"detected Block '({xBlock.Name})' with the Recover ('{xRecover.Name}') but without entrances.", StageEm.CONVERSION_RULE_ACTIVITY);
                        Guid? recoverBlockNextId = null;

                        //a single remaining stage is part of the main flow, so the exception path is the same as the success path
                        if (allBlockStagesExceptRecoverChildrenInBlock.Count() == 1)
                        {
                            // With exactly one leftover stage, an abort container is inserted
                            // after it. The try container below then points both success and next
                            // at that stage. With none left, recoverBlockNextId stays null and the
                            // container has no successor.
                            var xStart = allBlockStagesExceptRecoverChildrenInBlock.First();
                            recoverBlockNextId = xStart.Stageid;

                            //create an abort after the stage
                            XSherpaAbortContainer xAbortContainer = XSherpaAbortContainer.Create(in xSubsheet, null) with
                            {
                                OnSuccessId = xStart.OnSuccessId,
                                NextId = xStart.NextId,
                            };

                            //change original stage
                            xStages.ReplaceItem(x => x.Stageid == xStart.Stageid, xStart with { OnSuccessId = xAbortContainer.Stageid, NextId = xAbortContainer.Stageid });

                            //add abort stage
                            xStages.Add(xAbortContainer);
                        }

                        //create the useless try catch
                        var uselessNameWithoutSuffix = "TryCatch: " + xBlock.Name;
                        XSherpaTryCatchContainer xUselessTryContainer = XSherpaTryCatchContainer.Create(in xSubsheet, uselessNameWithoutSuffix, null) with
                        {
                            ErrorId = xRecover.NextId,
                            NextId = recoverBlockNextId,
                            //Exception path = Success path
                            OnSuccessId = recoverBlockNextId
                        };
                        //add to the stages
                        xStages.Add(xUselessTryContainer);

                        //find next recover
                        xRecover = xStages.FirstOrDefault(x => x.Type == StageTypesEm.Recover && x != xGlobalRecover);
                        continue;
                    }
                    Helpers.Should.True(() => xEntrances.Count() > 0);

                    // there are connections coming into the block
                    // normal scenario, create the TryCatch lined stages between the 'Start' and the first entrance (from an external block) stage
                    var xEntrance = xEntrances.First();
                    // if there's no connection going into the TryCatch entrance, we don't need to perform a TryCatch
                    var xParents = xEntrance.GetParents(xStages).Where(x => x.Block != xBlock).ToList();
                    // The first entrance gets a try container only when something outside this
                    // block links to it. Parents inside the same block keep their direct link.
                    if (xParents.Count() > 0)
                    {
                        string tryCatchNameWithoutSuffix = "TryCatch: " + xBlock.Name + ", Entrance: " + xEntrance.Name;
                        XSherpaTryCatchContainer xTryContainer = XSherpaTryCatchContainer.Create(in xSubsheet, tryCatchNameWithoutSuffix, xRecover.Stageid) with
                        {
                            OnSuccessId = xEntrance.Stageid, // i.e. Starting the process (recieving success signal) leads to the starting of the TryCatch
                            NextId = xEntrance.Stageid,
                            ErrorId = xRecover.NextId        // Jumping to whatever is bound to the 'Recover'
                        };

                        // patch all the previous control set at the entrance with the TryCatch (i.e. control will now go into the TryCatch first)
                        foreach (XStage xParent in xParents)
                        {
                            xStages.ReplaceItem(x => x.Stageid == xParent.Stageid, xParent.ReplaceDerivedIds(xEntrance.Stageid, xTryContainer.Stageid));
                        }

                        // add the block's TryCatch initial stage to the existing stages
                        xStages.Add(xTryContainer);
                    }

                    // for all entrances into the Block from outside the Block sprouting off a 'TryCatch'
                    var xOtherEntrances = xEntrances.Where(x => xEntrance.Stageid != x.Stageid);
                    foreach (XStage xEntranceOther in xOtherEntrances)
                    {
                        // Unlike the first entrance, only parents that belong to no block at all
                        // are rerouted through a TryCatchEntrance. ErrorId uses .Value, so a
                        // Recover with no next stage throws InvalidOperationException here.
                        var xParentsOutsideBlocks = xEntranceOther.GetParents(xStages).Where(x => x.Block is null).ToList();
                        if (xParentsOutsideBlocks.Count() > 0)
                        {
                            // if there's no connection going into the TryCatch entrance, we don't need to perform the TryCatchEntrance
                            string entranceNameWithoutSuffix = "TryCatchEntrance: " + xBlock.Name;
                            XTryCatchEntrance xTryCatchEntrance = XTryCatchEntrance.Create(in xSubsheet, entranceNameWithoutSuffix) with {
                                OnSuccessId = xEntranceOther.Stageid,
                                NextId = xEntranceOther.Stageid,
                                ErrorId = xRecover.NextId!.Value,
                                TryBlock = xBlock
                            };

                            // patch all the previous non-Block parents of the entrance with the TryCatchEntrance
                            foreach (XStage xParent in xParentsOutsideBlocks)
                            {
                                xStages.ReplaceItem(x => x.Stageid == xParent.Stageid, xParent.ReplaceDerivedIds(xEntranceOther.Stageid, xTryCatchEntrance.Stageid));
                            }
                            // add the block's TryCatchEntrance activity
                            xStages.Add(xTryCatchEntrance);
                        }
                    }

                    // sprout off all exits to have error set to the 'Recover's next.Id'

                    var xBlockExits = xBlock.GetExits(xStages);
                    // Exits are computed after the entrance containers were added, so they reflect
                    // the patched stage list.
                    addContainerToExits(in xBlockExits, in xSubsheet, in xStages);
                }
                // next loop (while loop)
                xRecover = xStages.FirstOrDefault(x => x.Type == StageTypesEm.Recover && x != xGlobalRecover);
            }
            if (xGlobalRecover is not null)
            {
                // the global 'Start's links are all attached to the TryCatch
                var xGlobalStart = xStages.Single(x => x.Type == StageTypesEm.Start);
                // Single throws unless the page has exactly one Start. The global try container
                // takes over Start's successors, so everything after Start runs inside it.
                XSherpaTryCatchContainer xTryContainer = XSherpaTryCatchContainer.Create(in xSubsheet, "TryCatch: Global", null) with
                {
                    OnSuccessId = xGlobalStart.OnSuccessId,
                    NextId = xGlobalStart.NextId,
                    ErrorId = xGlobalRecover.NextId
                };

                // change the global start
                xStages.ReplaceItem(x => x.Stageid == xGlobalStart.Stageid, xGlobalStart with { OnSuccessId = xTryContainer.Stageid, NextId = xTryContainer.Stageid });

                // add the try container itself
                xStages.Add(xTryContainer);
            }

            // Every Recover was already removed in the loop. This filter only guarantees none
            // survives in the returned sequence.
            result.Add(kv.Key, xStages.Where(x => x.Type != StageTypesEm.Recover));
        }
        return result;
    }
    /// <summary>
    /// Gives every link that leaves a block its own abort container between the exiting stage and
    /// its old target, so the exit path can be handled apart from the protected body. Each link's
    /// From stage is patched to point at the new container instead of the To stage.
    /// </summary>
    internal static void addContainerToExits(in IEnumerable<Link> xExits, in XSubsheet xSubsheet, in List<XStage> xStages)
    {
        // create the new 'Container' to hold the sprouting off links
        var newExits = new List<XStage>();
        foreach(var xLink in xExits)
        {
            // create the new 'Container'
            var xContainer = XSherpaAbortContainer.Create(in xSubsheet, null) with
            {
                OnSuccessId = xLink.To.Stageid,
                NextId = xLink.To.Stageid                     // this will be the only child of the Container, as the "From" will be patched with a new 'Catch' (instead of fully removing it)
            };
            // find whether this Exit-To has already had a 'Container' created for it, in order to reuse it
            var xExit = newExits.FirstOrDefault(x => x.Stageid == xLink.From.Stageid);
            // One From stage can own several exit links, for example a decision whose Yes and No
            // both leave the block. The second link must patch the copy already patched for the
            // first, or that first patch is lost. Example: D has Yes→X and No→Y. The first link
            // gives D' with Yes→C1. The second finds D', giving D'' with Yes→C1 and No→C2.
            if (xExit is not null)
            {
                // if we used the previous Exit element, first remove it (so to re-add at the end of the newExits list) - this will be used further down
                newExits.Remove(xExit);
            }

            // patch a parent's NextId or OnSuccessId with the Container's Id, (i.e. falling into the catch block)
            // if we didn't find an Exit stage newly created for this 'From', then use the original 'From' - this is a new 'From'
            var xFrom = xExit ?? xLink.From;
            // The match below uses xLink.From.Stageid. It still finds the patched copy because a
            // record `with` keeps Stageid, so the latest copy in xStages is the one replaced.
            XStage xCatcher = xFrom.ReplaceDerivedIds(xLink.To.Stageid, xContainer.Stageid);
            xStages.ReplaceItem(x => x.Stageid == xLink.From.Stageid, xCatcher);

            // add the new 'Container' to the stages
            xStages.Add(xContainer);

            // add the patched Exit to the Exits (or move it to the end of the list - as it was needed to be sprouted off of earlier)
            newExits.Add(xCatcher);
        }
    }

    /// <summary>
    /// Grants access to set the <see cref="Contents"/> of an <see cref="XProcess"/>
    /// </summary>
    public interface IFriendForXContents
    {
        /// <summary>
        /// A protected static interface member can be reached only from implementing types. This is
        /// the single route for code outside this record to set the private Contents setter.
        /// </summary>
        protected static void setXContents(in XProcess xProcess, in XContents xContents)
            => xProcess.Contents = xContents;
    }

    /// <summary>
    /// Accesses the Application Hosting model - Stored in 'appdef'
    /// </summary>
    public XApplication? Application => _application;
    /// <summary>
    /// name="Main Page" (CDATA, REQUIRED), - The Name of the process stripped of illegal file char, most likely 'Main Page'
    /// </summary>
    public string Name => _name;
    /// <summary>
    /// version="1.0" (CDATA, IMPLIED), The version of the process
    /// </summary>
    public string Version => _version;
    /// <summary>
    /// bpversion="5.0" (CDATA, REQUIRED) - The version of Blue Prism that created the process
    /// </summary>
    public string BpVersion => _bpVersion;
    /// <summary>
    /// narrative (CDATA, IMPLIED) - The narrative of the process
    /// </summary>
    public string? Narrative => _narrative;
    /// <summary>
    /// (EXTENDED KEY, added v6.3) - If this process is to be used as an 'object', with collection data returned by-ref instead of by-value, then set this to 'true'. If not, then set this to false or completely omit this attribute.
    /// </summary>
    public bool? ByRefCollection => _byRefCollection;
    /// <summary>
    /// preferredid (CDATA) - The preferred unique id of the process
    /// </summary>
    public Guid? PreferredId => _preferredId;

    private XContents? _contents = null;
    /// <summary>
    /// Accesses the Contents, which include scheduling, the releases and KPI's
    /// </summary>
    public XContents? Contents
    {
        get => _contents;
        private set => _contents = value;
    }
    /// <summary>
    /// Accesses the object this process model was initialised from, this will be <c>null</c> if this isn't an object model
    /// </summary>
    public XObject? Object => _object;
    /// <summary>
    /// (EXTENDED KEY) runmode="event" (CDATA, IMPLIED) - The run-mode of the object, for object processes only (v3.3.00)
    /// </summary>
    public BusinessObjectRunModeEm? ObjectRunMode => _objectRunMode;
    /// <summary>
    /// (EXTENDED KEY) type="utility_block" (CDATA, IMPLIED) - The type of process or object, typically 'utility_block' is a global object, whereas 'startup' startup object (v6.3)
    /// </summary>
    public string Type => _type;

    /// <summary>
    /// Not set for an existing object built in conversion mode; HasDll is false there.
    /// </summary>
    private XProcessInfo _processInfo = null;
    /// <summary>
    /// Accesses the properties of the main Process Info Stage that resides in the 'Main' sub-sheet
    /// </summary>
    public XProcessInfo ProcessInfo
    {
        get => _processInfo;
        private set => _processInfo = value;
    }
    /// <summary>
    /// Access if this process has a <see cref="XProcessInfo"/> stage with contained code
    /// </summary>
    public bool HasDll => !String.IsNullOrWhiteSpace(ProcessInfo?.Code);

    private IReadOnlyDictionary<Guid, IEnumerable<XStage>> _stagesDic = null;
    /// <summary>
    /// Accesses the collection of all <see cref="XStage"/> objects held within each subsheet keyed by the subsheet Guid, essentially splitting <see cref="XStage"/>s into sub-sheets
    /// </summary>
    public IReadOnlyDictionary<Guid, IEnumerable<XStage>> StagesDic
    {
        get => _stagesDic;
        private set => _stagesDic = value;
    }

    private IReadOnlyDictionary<Guid, XSubsheet> _subsheetsDic = null;
    /// <summary>
    /// Accesses the collection of <see cref="XSubsheet"/> 
    /// </summary>
    public IReadOnlyDictionary<Guid, XSubsheet> SubsheetsDic
    {
        get => _subsheetsDic;
        private set => _subsheetsDic = value;
    }
    public IReadOnlyDictionary<Guid, IEnumerable<string>> GetUsedObjectsNamesDic()
        => StagesDic.ToDictionary(kv => kv.Key,
            kv => kv.Value.Where(x => x.Type == StageTypesEm.Action).Cast<XAction>().Select(a => a.Resource.Object).Distinct());

    public string ClassIdentifier => Name.ToIdentifier();
    /// <summary>
    /// All VBO objects share one namespace. Other objects get their library name plus "_Object",
    /// and plain processes use "MainPage".
    /// </summary>
    public string NamespaceIdentifier => Object is not null ? (Object.LibInfo.IsVbo ? "BPA_Object" : Object.LibInfo.Name.ToIdentifier() + "_Object") : "MainPage";

    /// <summary>
    /// Objects save into their own library folder. Processes save into the project folder.
    /// </summary>
    public string GetSaveFolder(in string sherpaProjectFolder) => Object is null ? sherpaProjectFolder : Object.LibInfo.FolderPath;

    /// <summary>
    /// Builds the full set of objects reached, directly or through other objects, in rounds. Each
    /// round takes the processes named by the last round's objects and collects the objects they
    /// use. It stops when a round adds no new name, so cycles end. Example: Main uses A, A uses B,
    /// B uses A gives {A} → {A, B} → no growth, result {A, B}.
    /// </summary>
    public IEnumerable<string> GetAllUsedObjectsNames(in ObjectsLib objectsLib, in IEnumerable<XProcess> xAllProcesses)
    {
        var oNames = GetUsedObjectsNames();
        var objsNames = objectsLib.Objects.Where(o => oNames.Contains(o.Name)).Select(o => o.Name).ToList();
        var allObjectsNames = objsNames;
        var oldCount = 0;
        while (allObjectsNames.Count != oldCount)
        {
            oldCount = allObjectsNames.Count;
            var processesUses = xAllProcesses.Where(p => objsNames.Contains(p.Name)).ToList();
            oNames = processesUses.SelectMany(p => p.GetUsedObjectsNames()).ToHashSet();
            objsNames = objectsLib.Objects.Where(o => oNames.Contains(o.Name)).Select(o => o.Name).ToList();
            allObjectsNames = allObjectsNames.Union(objsNames).ToList();
        }
        return allObjectsNames.Distinct();
    }

    /// <summary>
    /// StagesDic is null only for an existing object, so Object is set whenever the fallback to its
    /// library dependencies runs.
    /// </summary>
    public IEnumerable<string> GetUsedObjectsNames() =>
        StagesDic is not null
            ? GetUsedObjectsNamesDic().Values.SelectMany(o => o).ToHashSet()
            : Object.LibInfo.Dependencies.Select(o => o.Name);

    #region Compile to Dll
    /// <summary>
    /// Builds one source file per process: an outer class with a static Instance of an inner class
    /// named after it. The inner class holds the ProcessInfo code followed by one method per Code
    /// stage from every page. Example: class Foo gets `Foo_Class Instance = new Foo_Class();`.
    /// </summary>
    private static class ProcessCompiler
    {
        private static readonly Regex myClipboardRegEx = new Regex(@"My\.Computer\.Clipboard", RegexOptions.Compiled);
        internal static string CompileCsCode(in XProcess xProcess, in ConvertContext context)
        {
            Helpers.Should.True(xProcess.ProcessInfo.Language == ExpressionLangEm.cs);
            Helpers.Should.True(xProcess.HasDll);

            var name = xProcess.ClassIdentifier;
            CodeCompiler.ClassBuilder newClass = new CodeCompiler.CsClassBuilder(name, CodeCompiler.ClassBuilder.ModifiersEm.PublicStatic, xProcess.NamespaceIdentifier)
                .AddUsing(xProcess.ProcessInfo.NamespaceImports.ToArray());
            newClass = newClass.AddMember($"public static readonly {getInnerClassName(name)} Instance = new {getInnerClassName(name)}();").AddLine(2);

            CodeCompiler.ClassBuilder innerClass = new CodeCompiler.CsClassBuilder(getInnerClassName(name), CodeCompiler.ClassBuilder.ModifiersEm.Public, null)
                .AddMember(xProcess.ProcessInfo.Code).AddLine(2)
                .AddMember("// ---- Code-Stages methods: ----").AddLine(2);
            var codeStages = xProcess.StagesDic.Values.SelectMany(x => x).Where(x => x.Type == StageTypesEm.Code).Cast<XCode>();
            codeStages.ForEachMe(xCode => innerClass.AddMember(createCsMethodCode(xCode)));
            newClass.AddMember(innerClass);
            var code = newClass.ToString();
            return compileAndSave(in code, in xProcess, in context);
        }
        internal static string CompileVbCode(in XProcess xProcess, in ConvertContext context)
        {
            Helpers.Should.True(xProcess.ProcessInfo.Language == ExpressionLangEm.vb);
            Helpers.Should.True(xProcess.HasDll);

            var name = xProcess.ClassIdentifier;
            CodeCompiler.ClassBuilder newClass = new CodeCompiler.VbClassBuilder(name, CodeCompiler.ClassBuilder.ModifiersEm.Public, xProcess.NamespaceIdentifier)
                .AddUsing(xProcess.ProcessInfo.NamespaceImports.ToArray());
            newClass = newClass.AddMember($"Public Shared ReadOnly Instance As {getInnerClassName(name)} = New {getInnerClassName(name)}()").AddLine(2);

            CodeCompiler.ClassBuilder innerClass = new CodeCompiler.VbClassBuilder(getInnerClassName(name), CodeCompiler.ClassBuilder.ModifiersEm.Public, null)
                .AddMember(xProcess.ProcessInfo.Code).AddLine(2)
                .AddMember("' ---- Code-Stages methods: ----").AddLine(2);
            var codeStages = xProcess.StagesDic.Values.SelectMany(x => x).Where(x => x.Type == StageTypesEm.Code).Cast<XCode>();
            codeStages.ForEachMe(xCode => innerClass.AddMember(createVbMethodCode(xCode)));
            newClass.AddMember(innerClass);

            var code = newClass.ToString();
            bool wasClipboard = false;
            // Clipboard use is rewritten before the general My.Computer rewrite, so it never
            // becomes MyComputer.Clipboard. A match also adds System.Windows.Forms.dll to the
            // references.
            code = myClipboardRegEx.Replace(code, match =>
                 {
                     wasClipboard = true;
                     return "System.Windows.Forms.Clipboard";
                 });
            if (code.Contains("My.Computer."))
            {
                code = code.Replace("My.Computer.", "MyComputer.");
                // The "space" group captures the whitespace, line break included, before the inner
                // class header. The MyComputer field is therefore inserted on a new line right
                // after the header, with the same indent plus three spaces. The assertion requires
                // the header to be found.
                Regex innerClassHeaderRegex = new Regex(@"(?<space>\s*)Public Class " + name + "_Class");
                var match = innerClassHeaderRegex.Match(code);
                Helpers.Should.True(() => match.Success);
                code = code.Substring(0, match.Index + match.Value.Length) + match.Groups["space"].Value + "   Private Shared ReadOnly MyComputer As Microsoft.VisualBasic.Devices.Computer = New Microsoft.VisualBasic.Devices.Computer()" + code.Substring(match.Index + match.Value.Length);
            }
            string[] assemblies = wasClipboard ? new string[] { "System.Windows.Forms.dll" } : new string[0];
            return compileAndSave(in code, in xProcess, in context, assemblies);
        }
        /// <summary>
        /// Emits `public void Name(T a, ref T b)` with inputs by value and outputs by ref, then the
        /// stage code indented by three spaces. Each Braket using block appends its closing bracket
        /// when disposed.
        /// </summary>
        internal static StringBuilder createCsMethodCode(XCode xCode)
        {
            StringBuilder resultStringBuilder = new StringBuilder($"public void {xCode.GetValidName(ExpressionLangEm.cs)}");
            using (CodeCompiler.Braket.Round(resultStringBuilder))
            {
                List<string> parameters = new List<string>();
                foreach (XParam inParam in xCode.InParams)
                {
                    string inParamType = getTypeName(inParam);
                    parameters.Add($"{inParamType} {inParam.Name.ToIdentifier()}");
                }
                foreach (XParam outParam in xCode.OutParams)
                {
                    string outParamType = getTypeName(outParam);
                    parameters.Add($"{"ref"} {outParamType} {outParam.Name.ToIdentifier()}");
                }
                resultStringBuilder.Append(string.Join(", ", parameters));
            }

            resultStringBuilder.AppendLine();

            using (CodeCompiler.Braket.Curly(resultStringBuilder))
            {
                string stageCode = xCode.Code;
                string indent = "   ";
                resultStringBuilder.AppendWithIndentShift(ref stageCode, ref indent).AppendLine();
            }

            return resultStringBuilder;
        }
        internal static StringBuilder createVbMethodCode(XCode xCode)
        {
            var resultStringBuilder = new StringBuilder($"Public Sub {xCode.GetValidName(ExpressionLangEm.vb)}");
            using (CodeCompiler.Braket.Round(resultStringBuilder))
            {
                List<string> parameters = new List<string>();
                foreach (var inParam in xCode.InParams)
                {
                    string inParamType = getTypeName(inParam);
                    parameters.Add("ByVal " + CodeCompiler.VbClassBuilder.GetIdentifier(inParam.Name) + " As " + inParamType);
                }
                foreach (XParam outParam in xCode.OutParams)
                {
                    string outParamType = getTypeName(outParam);
                    parameters.Add($"ByRef {CodeCompiler.VbClassBuilder.GetIdentifier(outParam.Name)} As {outParamType}");
                }
                resultStringBuilder.Append(string.Join(", ", parameters));
            }

            // VB has no opening body bracket, so Braket is given an empty left side and appends
            // "End Sub" when disposed.
            using (new CodeCompiler.Braket(resultStringBuilder, "", "End Sub", false, null))
            {
                string stageCode = xCode.Code;
                string indent = "   ";
                resultStringBuilder.AppendWithIndentShift(ref stageCode, ref indent).AppendLine();
            }
            return resultStringBuilder;
        }
        private static string getInnerClassName(string name) => $"{name}_Class";
        /// <summary>
        /// Password values are passed as plain strings and images as Bitmap. All other types come
        /// from TypeInfoBp.
        /// </summary>
        private static string getTypeName(XParam xParam)
        {
            string result;
            if (xParam.ParamType == DataTypeEm.password)
            {
                result = "System.String";
            }
            else if (xParam.ParamType == DataTypeEm.image)
            {
                result = "System.Drawing.Bitmap";
            }
            else
            {
                result = TypeInfoBp.GetTypeInfo(xParam.ParamType).Type.FullName!;
            }

            return result;
        }

        private static string compileAndSave(in string code, in XProcess xProcess, in ConvertContext context, params string[] assemblies)
        {
            // Add the references
            CodeCompiler.Compiler compiler = xProcess.ProcessInfo.Language == ExpressionLangEm.cs ? context.CsCompiler : context.VbCompiler;
            var errorsSb = new StringBuilder();
            // The compiler comes shared from the context, so references added for an earlier
            // process are cleared first.
            compiler.RemoveNonDefaultReferences();
            // Union drops duplicate references. A full path that does not exist falls back to its
            // bare file name, so the compiler can resolve it by name.
            foreach (var assemblyRef in xProcess.ProcessInfo.AssemblyReferences.Union(assemblies)) //if already exist, wont overwrite it
            {
                var assemblyPath = assemblyRef;
                if (Helpers.FileHelper.IsFullPath(assemblyPath))
                {
                    if(!File.Exists(assemblyPath))
                    {
                        assemblyPath =  Path.GetFileName(assemblyPath);
                    }
                }
                if (compiler.AddAssembly(assemblyPath) == null)
                {
                    // Missing references are only collected here. They reach the log only if
                    // compilation fails, along with compiler messages.
                    errorsSb.AppendLine($"Could not found the '{assemblyPath}' assembly.");
                }
            }
            var folderPath = xProcess.GetSaveFolder(context.SherpaProjectFolder);
            Helpers.FileHelper.EnsureFolderExists(folderPath);
            var name = xProcess.Name;
            var extension = xProcess.ProcessInfo.Language == ExpressionLangEm.cs ? "cs" : "vb";
            // The source is written before compiling, so it is on disk even when the build fails.
            File.WriteAllText(Path.Combine(folderPath, $"{name}.{extension}"), code);
            var dllPath = Path.Combine(folderPath, $"{name}.dll");
            if (!compiler.CompileToDll(code, dllPath, e => errorsSb.AppendLine($"  {e}")))
            {
                context.AddMessageToLogWithHead(MsgLevelEm.Error, in xProcess,
                    $"{name}.{extension} compile errors: {errorsSb.ToString()}",
                    StageEm.CONVERSION_RULE_ACTIVITY);
            }
            // The dll path is returned whether or not compilation succeeded. Failure is only
            // logged as an error, not thrown.
            return dllPath;
        }
    }
    #endregion

    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append("XProcess");
        builder.Append(" { ");
        if (PrintMembers(builder))
            builder.Append(' ');
        builder.Append('}');
        return builder.ToString();
    }
    /// <summary>
    /// Also prints the computed ClassIdentifier, NamespaceIdentifier and HasDll.
    /// </summary>
    protected override bool PrintMembers(StringBuilder builder)
    {
        if (base.PrintMembers(builder))
            builder.Append(", ");
        builder.Append("Application = ");
        builder.Append((object?)(this.Application));
        builder.Append(", Name = ");
        builder.Append((object?)(this.Name));
        builder.Append(", Version = ");
        builder.Append((object?)(this.Version));
        builder.Append(", BpVersion = ");
        builder.Append((object?)(this.BpVersion));
        builder.Append(", Narrative = ");
        builder.Append((object?)(this.Narrative));
        builder.Append(", ByRefCollection = ");
        builder.Append(this.ByRefCollection.ToString());
        builder.Append(", PreferredId = ");
        builder.Append(this.PreferredId.ToString());
        builder.Append(", Contents = ");
        builder.Append((object?)(this.Contents));
        builder.Append(", Object = ");
        builder.Append((object?)(this.Object));
        builder.Append(", ObjectRunMode = ");
        builder.Append(this.ObjectRunMode.ToString());
        builder.Append(", Type = ");
        builder.Append((object?)(this.Type));
        builder.Append(", ProcessInfo = ");
        builder.Append((object?)(this.ProcessInfo));
        builder.Append(", HasDll = ");
        builder.Append(this.HasDll.ToString());
        builder.Append(", StagesDic = ");
        builder.Append((object?)(this.StagesDic));
        builder.Append(", SubsheetsDic = ");
        builder.Append((object?)(this.SubsheetsDic));
        builder.Append(", ClassIdentifier = ");
        builder.Append((object?)(this.ClassIdentifier));
        builder.Append(", NamespaceIdentifier = ");
        builder.Append((object?)(this.NamespaceIdentifier));
        return true;
    }

    /// <inheritdoc/>
    public override int GetHashCode()
        => (((((((((((((base.GetHashCode() * -1521134295
            + EqualityComparer<XApplication?>.Default.GetHashCode(_application)) * -1521134295
            + EqualityComparer<string>.Default.GetHashCode(_name)) * -1521134295
            + EqualityComparer<string>.Default.GetHashCode(_version)) * -1521134295
            + EqualityComparer<string>.Default.GetHashCode(_bpVersion)) * -1521134295
            + EqualityComparer<string?>.Default.GetHashCode(_narrative)) * -1521134295
            + EqualityComparer<bool?>.Default.GetHashCode(_byRefCollection)) * -1521134295
            + EqualityComparer<Guid?>.Default.GetHashCode(_preferredId)) * -1521134295
            + EqualityComparer<XContents?>.Default.GetHashCode(_contents)) * -1521134295
            + EqualityComparer<XObject?>.Default.GetHashCode(_object)) * -1521134295
            + EqualityComparer<BusinessObjectRunModeEm?>.Default.GetHashCode(_objectRunMode)) * -1521134295
            + EqualityComparer<string>.Default.GetHashCode(_type)) * -1521134295
            + EqualityComparer<XProcessInfo>.Default.GetHashCode(_processInfo)) * -1521134295
            + EqualityComparer<IReadOnlyDictionary<Guid, IEnumerable<XStage>>>.Default.GetHashCode(_stagesDic)) * -1521134295
            + EqualityComparer<IReadOnlyDictionary<Guid, XSubsheet>>.Default.GetHashCode(_subsheetsDic);

    /// <summary>
    /// The stage and subsheet dictionaries are compared with the default comparer. The Dictionary
    /// instances built here compare by reference, so two separately built models are not equal even
    /// when their contents match.
    /// </summary>
    public virtual bool Equals(XProcess? other)
        => ReferenceEquals(this, other)
        || (base.Equals(other)
        && EqualityComparer<XApplication?>.Default.Equals(_application, other._application)
        && EqualityComparer<string>.Default.Equals(_name, other._name)
        && EqualityComparer<string>.Default.Equals(_version, other._version)
        && EqualityComparer<string>.Default.Equals(_bpVersion, other._bpVersion)
        && EqualityComparer<string?>.Default.Equals(_narrative, other._narrative)
        && EqualityComparer<bool?>.Default.Equals(_byRefCollection, other._byRefCollection)
        && EqualityComparer<Guid?>.Default.Equals(_preferredId, other._preferredId)
        && EqualityComparer<XContents?>.Default.Equals(_contents, other._contents)
        && EqualityComparer<XObject?>.Default.Equals(_object, other._object)
        && EqualityComparer<BusinessObjectRunModeEm?>.Default.Equals(_objectRunMode, other._objectRunMode)
        && EqualityComparer<string>.Default.Equals(_type, other._type)
        && EqualityComparer<XProcessInfo>.Default.Equals(_processInfo, other._processInfo)
        && EqualityComparer<IReadOnlyDictionary<Guid, IEnumerable<XStage>>>.Default.Equals(_stagesDic, other._stagesDic)
        && EqualityComparer<IReadOnlyDictionary<Guid, XSubsheet>>.Default.Equals(_subsheetsDic, other._subsheetsDic));
}
