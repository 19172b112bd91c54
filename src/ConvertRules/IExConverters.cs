// Ignore Spelling: Fse

using BluePrismCnv.Business.BluePrism.Models;
using CodeCompiler;
using DiagramDesigner;
using Helpers;
using Newtonsoft.Json;
using SherpaCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BluePrismCnv.Business.ConvertRules
{
    /// <summary>
    /// Static helpers that turn a BluePrism expression into target expression text. They gather the
    /// variables of the stage's process into name-to-JSON entries for the converter and log unknown
    /// names against the stage's subsheet.
    /// </summary>
    internal interface IExConverters
    {
        protected static readonly ClassSelectorConverterBP selectorConverter = new ();
        /// <summary>
        /// One proxy shared by every call; it holds no per-call data.
        /// </summary>
        private static readonly ConvertToPSProxy expressionConverter = new();

        /// <summary>
        /// A null bpExpression skips conversion but still goes through transformFunc.
        /// property.Value is written only when the final value is non-null, so null from both steps
        /// keeps the old value.
        /// </summary>
        protected static void setPropertyFromExpression(in Property property, in string bpExpression, in ConvertContext context, XStage xStage, in Func<string, string> transformFunc = null)
        {
            var newValue = bpExpression;
            if (newValue != null)
            {
                newValue = convertExpression(in newValue, in context, xStage, in property);
            }

            if (transformFunc != null)
            {
                newValue = transformFunc(newValue);
            }

            if (newValue != null)
            {
                property.Value = newValue;
            }
        }

        /// <summary>
        /// Passes no left-hand target, so the proxy never takes its $null shortcut and the
        /// converter receives null for the target JSON.
        /// </summary>
        protected static string convertExpression(in string bpExpression, in ConvertContext context, XStage xStage) => convertExpression(bpExpression, context, xStage, lhsInfo: null);
        protected static string convertExpression(in string bpExpression, in ConvertContext context, XStage xStage, in Property property)
        {
            var lhsInfo = LhsInfoDto.CreateFrom(property);
            return convertExpression(bpExpression, context, xStage, in lhsInfo);
        }

        protected static string convertExpression(in string bpExpression, in ConvertContext context, XStage xStage, in XParam xParam)
        {
            var lhsInfo = LhsInfoDto.CreateFrom(xParam);
            return convertExpression(bpExpression, context, xStage, in lhsInfo);
        }

        /// <summary>
        /// For each BpName the first variable met wins. A later global with a taken name gives a
        /// warning and is dropped, and a later local with a taken name is dropped silently. Unknown
        /// names are logged as an error, but the converted text is still returned.
        /// </summary>
        private static string convertExpression(in string bpExpression, in ConvertContext context, XStage xStage, in LhsInfoDto lhsInfo)
        {
            var xSubsheet = xStage.Subsheet;
            var varInfoList = context.SherpaVaribles
                .Where(v => v.Process == xSubsheet.Process);

            var variablesDic = new Dictionary<string, string>();
            foreach (var varInfo in varInfoList)
            {
                if (varInfo.IsGlobal)
                {
                    if (variablesDic.ContainsKey(varInfo.BpName))
                    {
                        // The first variable in the filtered sequence with this name, which is the
                        // entry already in the dictionary.
                        var oldInfo = varInfoList.First(x => x.BpName == varInfo.BpName);
                        context.AddMessageToLogWithHead(MsgLevelEm.Warn, xSubsheet, $"The global BluePrism '{varInfo.BpName}' varible (in '{varInfo.Process.SubsheetsDic[varInfo.SubsheetId].FullPageName}' subsheet), duplicated (in '{oldInfo.Process.SubsheetsDic[oldInfo.SubsheetId].FullPageName}' subsheet as {(oldInfo.IsGlobal ? "global" : "local")} var) in this context.");
                    }
                    else
                    {
                        variablesDic.Add(varInfo.BpName, VarInfoDto.CreateFrom(varInfo, bpExpression, xStage).Serialize());
                    }
                }
                else if (!variablesDic.ContainsKey(varInfo.BpName))
                {
                    variablesDic.Add(varInfo.BpName, VarInfoDto.CreateFrom(varInfo, bpExpression, xStage).Serialize());
                }
            }
            var res = expressionConverter.ConvertBP(in bpExpression, lhsInfo, variablesDic, out var listUnknown);
            if (listUnknown.Length > 0)
            {
                context.AddMessageToLogWithHead(MsgLevelEm.Error, xSubsheet, $"The expression [{bpExpression}] contains unknow name(s): " + string.Join(", ", listUnknown));
            }

            return res;
        }

        /// <summary>
        /// Describes the assignment target of the expression and is sent to the converter as JSON.
        /// </summary>
        private class LhsInfoDto
        {
            public static LhsInfoDto CreateFrom(in Property property)
            {
                // A property counts as output only when its CatalogName is exactly "Output".
                return new (typeName: property.ValueType, isOutput: property.CatalogName == "Output", isProperty: true);
            }

            public static LhsInfoDto CreateFrom(in XParam xParam)
            {
                var typeInfo = TypeInfoBp.GetTypeInfo(xParam.ParamType);
                // An unrecognised ParamType gives a null TypeName, which never triggers the $null
                // shortcut in the proxy.
                return new(typeName: typeInfo?.Type.Name, isOutput: xParam.Direction == ParamDirectionEm.Output, isProperty: false); 
            }

            private LhsInfoDto(in string typeName, in bool isOutput, in bool isProperty)
            {
                TypeName = typeName;
                IsOutput = isOutput;
                IsProperty = isProperty;
            }

            [JsonProperty]
            public string TypeName { get; }

            [JsonProperty]
            public bool IsOutput { get; }

            [JsonProperty]
            public bool IsProperty { get; }

            public string Serialize() => JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Only variables whose type name is "DataTable" carry CollectionInfo; for all others it is
        /// null.
        /// </summary>
        private class VarInfoDto
        {
            public static VarInfoDto CreateFrom(in Varible v, in string bpExpression, in XStage xStage)
            {
                if (v.Type.Name == "DataTable")
                {
                    return new(varName: v.Name, typeName: v.Type.Name,
                        collectionInfo: CollectionInfoDto.CreateFrom(v, bpExpression, xStage));
                }
                else return new(varName: v.Name, typeName: v.Type.Name, collectionInfo: null);
            }

            private VarInfoDto(in string varName, in string typeName, in CollectionInfoDto collectionInfo = null)
            {
                VarName = varName;
                TypeName = typeName;
                CollectionInfo = collectionInfo;
            }

            [JsonProperty]
            public string VarName { get; }

            [JsonProperty]
            public string TypeName { get; }
            /// <summary>
            /// Только для коллекций
            /// </summary>
            [JsonProperty]
            public CollectionInfoDto CollectionInfo { get; }

            public string Serialize() => JsonConvert.SerializeObject(this);

            public class CollectionInfoDto
            {
                /// <summary>
                /// Marker used when a stage has several parent stages, so the preceding Add Row
                /// table cannot be settled.
                /// </summary>
                const string ambiguousTableName = "?ambiguous?";

                public static CollectionInfoDto CreateFrom(in Varible v, in string bpExpression, in XStage xStage)
                {

                    Should.True(v.Type.Name == "DataTable");

                    var isUsedInForeach = getIsUsedInForeach(in bpExpression, v, in xStage);

                    // With no parent the table is null. With one parent that is not an XAction,
                    // the cast gives null, and getAddRowTable then returns null as well.
                    var parentStages = xStage.GetParents(xStage.Subsheet.Stages);
                    var prevAddRowTable = parentStages.Count() switch
                    {
                        0 => null, // start of loop or top-most stage of loop
                        1 => getAddRowTable(parentStages.First() as XAction),
                        _ => ambiguousTableName // it's too difficult task
                    };


                    // Every nested collection inherits the same preceding table as the outer
                    // variable.
                    var innerCollectionsInfo = getNestedCollections(v.Fields, in prevAddRowTable);

                    return new (isSingleRow: v.IsSingleRowCollection, isUsedInForeach: isUsedInForeach, prevAddRowTable: prevAddRowTable, innerCollectionsInfo: innerCollectionsInfo);
                }

                private CollectionInfoDto(in string fieldName = null, in bool isSingleRow = false, in bool isUsedInForeach = false, in string prevAddRowTable = null, in IEnumerable<CollectionInfoDto> innerCollectionsInfo = null)
                {
                    FieldName = fieldName;
                    IsSingleRow = isSingleRow;
                    IsUsedInForeach = isUsedInForeach;
                    PrevAddRowTable = prevAddRowTable;
                    InnerCollectionsInfo = innerCollectionsInfo ?? new List<CollectionInfoDto>();
                }

                [JsonProperty]
                public string FieldName { get; }
                [JsonProperty]
                public bool IsSingleRow { get; }

                [JsonProperty]
                public bool IsUsedInForeach { get; }
                /// <summary>
                /// Kept on the object but left out of the JSON, so the converter never receives it.
                /// </summary>
                [JsonIgnore]
                public string PrevAddRowTable { get; }
                [JsonProperty]
                public IEnumerable<CollectionInfoDto> InnerCollectionsInfo { get; }

                /// <summary>
                /// Recurses through collection-typed fields only, dropping other fields. Nested
                /// entries keep the default false for IsSingleRow and IsUsedInForeach.
                /// </summary>
                internal static IEnumerable<CollectionInfoDto> getNestedCollections(in IEnumerable<XCollectionField> xFields, in string table)
                {
                    var innerColls = new List<CollectionInfoDto>();
                    foreach (var nestColl in xFields.Where(f => f.Type == DataTypeEm.collection))
                    {

                        var ncInfo = getNestedCollections(nestColl.NestedFields, in table);
                        innerColls.Add(new (fieldName: nestColl.Name, prevAddRowTable: table, innerCollectionsInfo: ncInfo));
                    }
                    return innerColls;
                }
                internal static bool getIsUsedInForeach(in string bpExpression, Varible v, in XStage xStage)
                {
                    // A ForEach loop start over this very variable returns false at once instead
                    // of searching further.
                    if (xStage.Type == StageTypesEm.LoopStart)
                    {
                        var loopType = xStage.Element.GetChild("looptype")?.InnerXml(true);
                        var loopData = xStage.Element.GetChild("loopdata")?.InnerXml(true);
                        // В цикле Foreach - foreach (var x in MyTable1.Rows)
                        if (loopType == "ForEach" && loopData == v.BpName)
                        {
                            return false; // пропускаем останов цикла, чтобы пометить в другом месте
                        }
                    }
                    var res = false;
                    if (v.Type.Type == typeof(System.Data.DataTable))
                    {
                        // Needs the exact bracketed name: "[MyTable1] + 1" matches, while
                        // "[MyTable1.Name]" does not. The callback sets res and returns false on
                        // the first ForEach over the variable, and returns true to keep visiting.
                        if (!string.IsNullOrWhiteSpace(bpExpression) && bpExpression.Contains("[" + v.BpName + "]"))
                            xStage.DeepVisitChildrenWhile(xStage.Subsheet.Stages, x =>
                            {
                                if (x.Type == StageTypesEm.LoopStart)
                                {
                                    var loopType = x.Element.GetChild("looptype")?.InnerXml(true);
                                    var loopData = x.Element.GetChild("loopdata")?.InnerXml(true);
                                    // В цикле Foreach - foreach (var x in MyTable1.Rows)
                                    if (loopType == "ForEach" && loopData == v.BpName)
                                    {
                                        res = true;
                                        return false;
                                    }
                                }
                                return true;
                            });
                    }
                    return res;
                }
                internal static string getAddRowTable(XAction xAction)
                {
                    string prevAddRowTable = null;

                    // Returns null unless the action is the BluePrism collection "Add Row".
                    if (xAction?.Resource.Object == "Blueprism.AutomateProcessCore.clsCollectionActions" && xAction.Resource.Action == "Add Row")
                    {
                        // Single throws if the action has no input named "Collection Name" or more
                        // than one.
                        var collNameParam = xAction.GetInputs().Single(x => x.Name == "Collection Name");
                        // A non-blank expression is used as is. Otherwise a non-blank Stage is
                        // wrapped in square brackets, and failing both the parameter's own name is
                        // used.
                        prevAddRowTable = string.IsNullOrWhiteSpace(collNameParam.Expression) ?
                            (string.IsNullOrWhiteSpace(collNameParam.Stage) ? collNameParam.Name : collNameParam.Stage.WrapWithSqureBrackets()) :
                                        collNameParam.Expression;
                    }
                    return prevAddRowTable;
                }
            }
        }

        private class ConvertToPSProxy
        {
            private static readonly ConvertToPS.ClassMain expressionConverter = new ();

            public string ConvertBP(in string fromExpression, in LhsInfoDto lhsInfo, in IReadOnlyDictionary<string, string> variables, out string[] listUnknown)
            {
                // An empty expression assigned to a non-output parameter (not a property) of type
                // DataTable or Object becomes "$null" with no unknown names, without calling the
                // converter. Properties and outputs always go to the converter.
                var isNull = string.IsNullOrEmpty(fromExpression) && lhsInfo != null && !lhsInfo.IsProperty && !lhsInfo.IsOutput
                     && lhsInfo.TypeName switch
                     {
                         "DataTable" => true,
                         "Object" => true,
                         _ => false
                     };
                if (isNull)
                {
                    listUnknown = [];
                    return "$null";
                }
                // The target is passed as JSON, or as null when there is no target.
                return expressionConverter.ConvertBP(fromExpression, lhsInfo?.Serialize(), variables, out listUnknown);
            }
        }
    }
}
