/*
 * Contract for linking a page's converted rule results for one subsheet id.
 */
using BluePrismCnv.Business.ConvertRules;

namespace BluePrismCnv.Business.Sherpa;

public interface ILinker
{
    void Link(SherpaPage page, in Guid subsheetId, in IEnumerable<RuleConvertResult> convertResult, in string bpProcessName, in ConvertContext contex);
}
