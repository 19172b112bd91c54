using BluePrismCnv.Business.BluePrism.Models;
using SherpaCore.Models;

namespace BluePrismCnv.Business.ConvertRules
{
    internal static class RuleUtils
    {
        /// <summary>
        /// Warns when a source value was mapped to an empty property value, i.e. the value was not
        /// one the block knows, so the property needs to be set by hand.
        /// </summary>
        public static void SetWarningSave(this (string newValue, string sourceValue, string propertyName) values, in XAction xAction, in ConvertContext contex)
        {
            if (values.newValue == "")
                contex.AddMessageToLogWithHead(MsgLevelEm.Warning, xAction,
                    $"The '{values.sourceValue}' value is unknown for the '{values.propertyName}' property, which is left empty.");
        }
    }
}
