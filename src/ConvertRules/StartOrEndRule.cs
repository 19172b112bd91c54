/*
 * Builds assignment strings that move values between the parameters of a Start or End stage and
 * the data items they are bound to. Each bound parameter is registered as a local variable of the
 * stage's subsheet. An assignment is then written against either an existing matching Sherpa
 * variable or the converted data item expression.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Linq.Expressions;
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using SherpaCore.Models;

namespace BluePrismCnv.Business.ConvertRules
{
    internal abstract class StartOrEndRule<TRule> : Rule<TRule> where TRule : IStageConvertRule
    {
        #region StartOrEnd
        #region Convert Parametrs

        /// <summary>
        /// Converts the parameters of the Start or End stage, and returns the "var1 = $var2" strings that map the stage parameters to the variables
        /// </summary>
        protected IEnumerable<string> _getParamsToVarsMapList(XStage xStage, in bool isStart, in ConvertContext contex)
        {
            List<string> paramsToVars = new ();

            // A Start maps its inputs and an End maps its outputs. The direction of each
            // assignment flips accordingly.
            foreach (var xParam in isStart ? xStage.GetInputs() : xStage.GetOutputs() )
            {
                // The checks expect each parameter to carry no expression and to name a target
                // data item in Stage.
                Helpers.Should.True(() => xParam.Expression == null);
                Helpers.Should.True(() => xParam.Stage != null);

                // A parameter whose name equals its data item name, ignoring case, gets no
                // assignment.
                if ( string.Compare(xParam.Name, xParam.Stage, ignoreCase: true) == 0 )
                    continue;

                var addedVarible = contex.AddBluePrismVarible(xParam.Name, isGlobal: false, typeInfo: BluePrismCnv.Business.BluePrism.Models.TypeInfoBp.GetTypeInfo(xParam.ParamType), null, default, xStage.Subsheet);
                // The name match is case-sensitive. The variable must be global or belong to the
                // same subsheet.
                Varible? existingSherpaVarible = contex.SherpaVaribles.FirstOrDefault(v => v.BpName == xParam.Stage
                                                                                     && (v.IsGlobal || v.SubsheetId == xStage.Subsheet.SubsheetId));
                if (existingSherpaVarible == null)
                {
                    // With no matching variable, the data item name in square brackets is
                    // converted like any expression.
                    var sherpaStage = IExConverters.convertExpression(Helpers.StringExtentions.WrapWithSqureBrackets(xParam.Stage), contex, xStage, xParam);
                    paramsToVars.Add(isStart ? $"{sherpaStage} = ${addedVarible.Name}" : $"${addedVarible.Name} = {sherpaStage}");
                }
                else
                {
                    // With existing variable v1 and added variable p1, a Start yields "$v1 = $p1"
                    // and an End yields "$p1 = $v1".
                    paramsToVars.Add(isStart ? $"${existingSherpaVarible.Name} = ${addedVarible.Name}" : $"${addedVarible.Name} = ${existingSherpaVarible.Name}");
                }
            }

            return paramsToVars;
        }
        #endregion Convert Parametrs
        #endregion StartOrEnd
    }
}
