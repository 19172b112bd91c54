/*
 * Serializes a stage's input and output parameters into one quoted, HTML-encoded JSON array of
 * ProcessArgument entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BluePrismCnv.Business.BluePrism.Models;
using Helpers;
using SherpaCore;
using SherpaCore.Models;

using static Helpers.StringExtentions;
using Newtonsoft.Json;
using System.Web;

namespace BluePrismCnv.Business.ConvertRules
{
    internal abstract class WithArgumentsRule<TRule> : Rule<TRule> where TRule : IStageConvertRule
    {
        protected static string? argumentsConvert(in IEnumerable<XParam> xInParams, in IEnumerable<XParam> xOutParams, in XStage xStage, in ConvertContext contex)
        {
            var parameters = new List<ProcessArgument>();

            foreach (var xInParam in xInParams)
            {
                // Input values are the parameter's own expression after conversion.
                parameters.Add(new ProcessArgument( xInParam.Name.ToIdentifier()
                                                  , xInParam.SherpaDirection
                                                  , TypeInfoBp.GetTypeInfo(xInParam.ParamType).Name
                                                  , IExConverters.convertExpression(xInParam.Expression, contex, xStage, xInParam)));
            }

            foreach (var xOutParam in xOutParams)
            {
                // An output whose Stage is blank keeps that blank value. Otherwise the data item
                // name is wrapped in square brackets and converted, so it reads as a variable
                // reference.
                parameters.Add(new ProcessArgument(xOutParam.Name.ToIdentifier()
                                                 , xOutParam.SherpaDirection
                                                 , TypeInfoBp.GetTypeInfo(xOutParam.ParamType).Name
                                                 , string.IsNullOrWhiteSpace(xOutParam.Stage) 
                                                   ? xOutParam.Stage 
                                                   : IExConverters.convertExpression(WrapWithSqureBrackets(xOutParam.Stage) ?? "", contex, xStage, xOutParam)));
            }

            // Null, not an empty array, signals that the stage has no parameters.
            if (parameters.Count <= 0) return null;
            else
            {
                string jsonString = JsonConvert.SerializeObject(parameters, formatting: Newtonsoft.Json.Formatting.None);
                // The compact JSON is HTML-encoded, which turns its double quotes into &quot;, and
                // then wrapped in quotes.
                return HttpUtility.HtmlEncode(jsonString).WrapWithQuotes();
            }
        }
    }
}
