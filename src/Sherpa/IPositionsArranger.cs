/*
 * Contract for arranging positions on a page from a process's conversion results.
 */
using BluePrismCnv.Business.ConvertRules;

namespace BluePrismCnv.Business.Sherpa;

public interface IPositionsArranger
{
    void Arrange(in SherpaPage page, in ConvertContext contex, in string bpProcessName, in IEnumerable<RuleConvertResult> convertResults);
}
