/*
 * Gives converters a base class that holds a list of reflected methods and tries them on an action
 * in order. The first non-null result wins. Helper methods read a named action parameter as an
 * expression string, logging an error when the parameter is absent, and feed it into a property.
 * NonConvertMethod marks those helpers.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using SherpaCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using BluePrismModels = BluePrismCnv.Business.BluePrism.Models;
using SherpaModels = SherpaCore.Models;



namespace BluePrismCnv.Business.ConvertRules;

internal interface IWithConvertResultConverter : IExConverters
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    protected class NonConvertMethodAttribute : Attribute { }
    protected abstract class ToConvertResultConverter
    {
        private readonly IEnumerable<MethodInfo> _convertMethods;
        protected readonly ConvertContext contex;

        protected ToConvertResultConverter(in IEnumerable<MethodInfo> convertMethods, in ConvertContext theContex)
        {
            _convertMethods = convertMethods;
            contex = theContex;
        }

        /// <summary>
        /// When nextId is null, the action's own NextId is used. The status is always Ok.
        /// </summary>
        protected static RuleConvertResult createResult(in XAction xAction, in DesignerItem item, in Guid? nextId = null)
            => new()
            {
                HeadItem = item,
                SubsheetId = xAction.Subsheet.SubsheetId,
                NextId = nextId ?? xAction.NextId,
                Status = ConvertStatusEm.Ok,
            };

        /// <summary>
        /// Each method is invoked with the action as its only argument, and its return is cast to
        /// RuleConvertResult?. Earlier methods in the list take priority, and null means none
        /// matched.
        /// </summary>
        public virtual RuleConvertResult? Convert(in XAction xAction)
        {
            foreach (var convertMethod in _convertMethods)
            {
                RuleConvertResult? result = (RuleConvertResult?)convertMethod
                    .Invoke(this, new object[] { xAction });
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        [NonConvertMethod]
        protected string? _getPropertyByParamName(in XAction xAction, string paramName, in IEnumerable<XParam> xParams)
        {
            // The name match is exact and case-sensitive, and only the first parameter with that
            // name is used.
            var xParam = xParams.FirstOrDefault(
                        x => x.Name == paramName);
            if (xParam == null)
            {
                // Only an absent parameter is logged. The other null returns below are silent.
                contex.AddMessageToLogWithHead(MsgLevelEm.Error, xAction, $"The parameter '{paramName}' is absent.");
                return null;
            }
            else
            {
                if (xParam.Direction == ParamDirectionEm.In)
                {
                    if (!string.IsNullOrWhiteSpace(xParam.Expression))
                    {
                        // Boolean literals in any case are normalized, for example TRUE becomes
                        // True. Other expressions pass through unchanged.
                        return xParam.Expression.ToLower() switch
                        {
                            "true" => "True",
                            "false" => "False",
                            _ => xParam.Expression
                        };
                    }
                    else if (!string.IsNullOrWhiteSpace(xParam.Stage))
                    {
                        // An In parameter without an expression falls back to the stage name,
                        // wrapped in square brackets.
                        return xParam.Stage.WrapWithSqureBrackets() ?? "";
                    }
                }
                else if (xParam.Direction == ParamDirectionEm.Out)
                {
                    // Out parameters are read only through their stage, and any expression is
                    // ignored.
                    if (!string.IsNullOrWhiteSpace(xParam.Stage))
                        return xParam.Stage.WrapWithSqureBrackets() ?? "";
                }
                return null;
            }
        }

        [NonConvertMethod]
        protected void _setPropertyByParamName(in Property property,
            in XAction xAction, in string paramName,
            in IEnumerable<XParam> xParams,
            in Func<string, string>? transformFunc = null)
        {
            var expression = _getPropertyByParamName(xAction, paramName, xParams);
            // The expression is passed on even when null, together with the optional transform.
            setPropertyFromExpression(property, expression, contex, xAction, transformFunc);
        }

    }
}
