/*
 * Contract for a stage conversion rule: IsMatch tests an XStage, and Convert turns it into a
 * RuleConvertResult.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.ConvertRules;
using BluePrismCnv.Business.Sherpa;

namespace BluePrismCnv.Business.ConvertRules;

interface IStageConvertRule
{
    StageTypesEm Type { get; }

    bool IsMatch(in XStage xStage);
    RuleConvertResult Convert(in XStage xStage, ConvertContext contex);
}
