/*
 * Fallback rule whose IsMatch always returns false. It can be used through the shared Instance,
 * and it turns any stage it is given into a to-do result.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;

namespace BluePrismCnv.Business.ConvertRules
{
    internal class ToDoRule : Rule<ToDoRule>
    {
        public static readonly ToDoRule Instance = new ToDoRule();

        public override bool IsMatch(in XStage xStage) => false;

        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            return ToDoConvertResult.Create(xStage, contex);
        }
    }
}
