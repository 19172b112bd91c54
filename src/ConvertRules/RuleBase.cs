using BluePrismCnv.Business.BluePrism.Models;
using SherpaCore.Models;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Helpers;
using System;
using System.Diagnostics;
using DiagramDesigner;

namespace BluePrismCnv.Business.ConvertRules
{
    internal abstract class RuleBase : IStageConvertRule, IExConverters
    {
        protected const string defaultUipTimeout = "30";
        private static readonly IReadOnlyDictionary<StageTypesEm, IStageConvertRule> rulesByStageType;
        static RuleBase()
        {
            // IsSubclassOf also counts indirect subclasses, so rules deriving from another
            // abstract rule are picked up too.
            var types = typeof(RuleBase).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(RuleBase)) && !t.IsAbstract);
            var dic = new Dictionary<StageTypesEm, IStageConvertRule>();
            var list = new List<IStageConvertRule>();
            foreach (var type in types)
            {
                // Needs a public parameterless constructor. The one instance is reused for every
                // matching stage, so a rule must not keep per-stage data in its fields.
                var rule = (IStageConvertRule)Activator.CreateInstance(type);
                var name = type.Name;
                // A class named LoopStartRule is meant to give "LoopStart" here and map to
                // StageTypesEm.LoopStart. Two classes giving the same key make dic.Add throw,
                // which fails the whole static constructor.
                if (Enum.TryParse<StageTypesEm>(name.TrimEnd("Rule"), out var key))
                {
                    ((RuleBase)rule).Type = key;
                    dic.Add(key, rule);
                }
                else
                {
                    ((RuleBase)rule).Type = StageTypesEm.Undefined;
                    list.Add(rule);
                    // Only Debug output, so release builds register the rule without any notice.
                    Debug.WriteLine($"The '{type.Name}' rule class has'nt {nameof(StageTypesEm)} type.", "MyWarning");
                }
            }
            rulesByStageType = dic;
            untypedRules = list;
        }

        private static readonly IEnumerable<IStageConvertRule> untypedRules;

        /// <summary>
        /// Captures the trailing digits that follow at least one non-digit: "a1b23" gives num "23",
        /// while "123" alone does not match.
        /// </summary>
        protected static readonly Regex endNumRegex = new Regex(@"[^\d]+(?<num>\d+)$", RegexOptions.Compiled);
        public StageTypesEm Type { get; private set; }

        /// <summary>
        /// True for any stage type that has a typed rule, not only this rule's type. FindRule
        /// reaches untyped rules only for types missing from that table, where this default returns
        /// false, so untyped rules must override it.
        /// </summary>
        public virtual bool IsMatch(in XStage xStage) => rulesByStageType.ContainsKey(xStage.Type);

        /// <summary>
        /// SingleOrDefault throws if more than one untyped rule matches the same stage.
        /// </summary>
        public static IStageConvertRule FindRule(XStage xStage) =>
            rulesByStageType.TryGetValue(xStage.Type, out var rule) ? rule :
                untypedRules.SingleOrDefault(r => r.IsMatch(xStage)) ?? ToDoRule.Instance;

        public abstract RuleConvertResult Convert(in XStage xStage, ConvertContext contex);

        protected abstract RuleConvertResult _convert(XStage xStage, ConvertContext contex);

        protected void _setDisplayName(in DesignerItem item, in XStage xStage, in string defaultName = null)
        {
            // A blank stage name leaves the item's existing DisplayName in place.
            if (!string.IsNullOrEmpty(xStage.Name))
            {
                item.Content.DisplayName = xStage.Name;
            }
        }

        protected void _setDisplayName(in RuleConvertResult convertResult, in XStage xStage, in string defaultName = null)
        {
            _setDisplayName(convertResult.HeadItem, in xStage, in defaultName);
        }
    }
}
