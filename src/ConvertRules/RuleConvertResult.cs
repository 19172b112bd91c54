/*
 * Base result of converting one rule, linking to the next step, an error step and a containing
 * Parent result. SearchParents scans a flat collection for results leading into this result's
 * HeadItem, looking inside grouped results, wait-start choices and both if branches. SearchParent
 * walks up the Parent chain until a predicate accepts or stops.
 */
using BluePrismCnv.Business.Sherpa;
using Helpers;
using SherpaCore.Models;

namespace BluePrismCnv.Business.ConvertRules;

public record RuleConvertResult
{
    internal Guid SubsheetId { get; init; }
    internal RuleConvertResult? Parent
    {
        get;
        set;
    }
    internal ConvertStatusEm Status { get; init; } = ConvertStatusEm.Ok;
    internal string? Name => GetType().Name.TrimEnd("ConvertResult");
    internal string? NameHeadItem => HeadItem?.Content?.InternalName;
    internal virtual DesignerItem? HeadItem { get; init; } = null;
    internal Guid? NextId { get; init; }
    internal Guid? ErrorId { get; init; }

    internal IEnumerable<RuleConvertResult> SearchParents(in IEnumerable<RuleConvertResult> collection)
    {
        var collector = new List<RuleConvertResult>();
        // Without a head item there is no id to match, so an empty list is returned.
        if (HeadItem is null)
        {
            return collector;
        }
        foreach (var item in collection)
        {
            switch (item)
            {
                // For grouped and wait-start results the matching children are collected, not the
                // container itself.
                case MultipleConvertResult multipleResult:
                    collector.AddRange(multipleResult.Results
                        .Where(x => x.NextId == HeadItem.ID));
                    break;
                case WaitStartResult waitstartResult:
                    collector.AddRange(waitstartResult.Choices
                        .Where(x => x.NextId == HeadItem.ID));
                    break;
                case IfConvertResult ifResult:
                    if (ifResult.OnTrueId == HeadItem.ID || ifResult.OnFalseId == HeadItem.ID)
                    {
                        collector.Add(ifResult);
                    }
                    break;
            }
            // An if result matched through a branch is not added a second time when its NextId
            // also matches.
            if (item.NextId == HeadItem.ID && !collector.Contains(item))
            {
                collector.Add(item);
            }
        }
        return collector;
    }

    /// <summary>
    /// True returns this result, false asks the parent, and null stops at once; a missing parent
    /// also yields null.
    /// </summary>
    internal RuleConvertResult? SearchParent(in Func<RuleConvertResult, bool?> predicate)
    {
        //Тут инвертируем не проверку на целевые элементы, а продолжение поиска
        return predicate.Invoke(this) switch
        {
            true => this,
            false => Parent?.SearchParent(in predicate),
            null => null,
        };
    }
}
