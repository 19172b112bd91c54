/*
 * Models a block stage and finds where control flow crosses its boundary. GetEntrances and
 * GetExits both start from GetInsideStages and skip Recover stages. They then test each inside
 * stage's parents or children against that set, and Link records each crossing edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// Represents a link between two stages.
/// </summary>
public record Link(XStage From, XStage To);

/// <summary>
/// Represents a Block Stage.
/// </summary>
public record XBlock : XStage
{
    public XBlock(XElement xElement, XSubsheet xSubsheet, int index) : base(xElement, xSubsheet, index)
    {
        Should.True(() => Type == StageTypesEm.Block);
    }
    public IEnumerable<XStage> GetInsideStages(in IEnumerable<XStage> xStages)
    {
        // ToList materialises the stages once so the repeated Contains checks below do not re-run
        // the filter.
        return xStages.Where(x => x.Block == this).ToList();
    }
    public IEnumerable<XStage> GetEntrances(in IEnumerable<XStage> xStages)
    {
        var entrances = new HashSet<XStage>();

        var xBlockStages = GetInsideStages(xStages);

        foreach (var item in xBlockStages
                            .Where(x => x.Type != StageTypesEm.Recover))
        {
            var parents = item.GetParents(xStages);

            // A stage is an entrance when at least one parent lies outside the block; the HashSet
            // keeps each stage once.
            if (parents.Any(x => !xBlockStages.Contains(x)))
            {
                entrances.Add(item);
            }
        }

        return entrances;
    }
    public IEnumerable<Link> GetExits(in IEnumerable<XStage> xStages)
    {
        var exits = new HashSet<Link>();

        var xBlockStages = GetInsideStages(xStages);

        foreach (var item in xBlockStages
                            .Where(x => x.Type != StageTypesEm.Recover))
        {
            var children = item.GetChildren(xStages);

            foreach (var child in children)
            {
                // Each child outside the block yields its own Link, so one stage can contribute
                // several exits.
                if (!xBlockStages.Contains(child))
                {
                    exits.Add(new Link(item, child));
                }
            }
        }

        return exits;
    }
}
