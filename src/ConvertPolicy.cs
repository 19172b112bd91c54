/*
 * Loads block-conversion policies from JSON files and applies them to designer items. Each file
 * has its <<...>> expression sugar turned into JSON strings and is deserialized into rules keyed
 * by block internal name. Every rule and property is checked against the blocks palette, and
 * values shaped like one-parameter lambdas are compiled with Roslyn scripting into functions over
 * ConvertPolicyContext. Several files are merged left to right, and a setting or block property
 * defined twice is refused. At conversion time ConvertPolicy.ApplyTo picks the rule for an item's
 * internal name, and ConvertPolicyRule.ApplyTo overwrites the matching property values.
 */
using System;
using SherpaCore;
using SherpaCore.Models;
using Helpers;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using System.Linq.Expressions;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;

namespace BluePrismCnv.Business
{
    /// <summary>
    /// Argument handed to compiled property lambdas: the item's properties, the current value of
    /// the property being converted, and variable lookup through the convert context.
    /// </summary>
    public class ConvertPolicyContext
    {
        /// <summary>
        /// Throws if propName is not a key of the item's properties; ApplyTo passes only names
        /// taken from those keys.
        /// </summary>
        public ConvertPolicyContext(in DesignerItem item, in string propName, in ConvertContext context) {
            Props = item.Content.Properties;
            Value = item.Content.Properties[propName].Value;
            _context = context;
        }

        public string Value { get; }
        public ReadOnlyDictionary<string, Property> Props { get; }
        /// <summary>
        /// A leading '$' is dropped, so "$Total" and "Total" find the same variable; the first
        /// variable with that exact name wins, and null comes back when none matches.
        /// </summary>
        public object GetVarValue(string varName) {
            varName = varName.TrimStart('$');
            var sherpaVar = _context.SherpaVaribles.FirstOrDefault(v => v.Name == varName);
            return sherpaVar == null ? null : sherpaVar.Value;
        }

        #region private members
        private readonly ConvertContext _context;
        #endregion
    }

    /// <summary>
    /// One property override from a policy file: Value holds the JSON text, and ValueFunc is set
    /// only when that text was compiled as a lambda during loading.
    /// </summary>
    class ConvertProperty
    {
        [JsonProperty]
        public string Name { get; private set; } = null;
        [JsonProperty]
        public string Value { get; private set; }
        [JsonIgnore]
        public Func<ConvertPolicyContext, string> ValueFunc { get; private set; }

        /// <summary>
        /// Protected static interface members are reachable only from implementing types, so
        /// ConvertPolicy can set the private ValueFunc setter while other code cannot.
        /// </summary>
        internal interface IFriendForProperty
        {
            protected static void setValueFunc(in ConvertProperty prop, in Func<ConvertPolicyContext, string> func) 
                => prop.ValueFunc = func;
        }
    }

    class ConvertPolicyRule
    {
        public ConvertPolicyRule() { }

        [JsonProperty]
        public string InternalName { get; private set; } = null;
        [JsonProperty]
        public IEnumerable<ConvertProperty> Properties { get; private set; } = new List<ConvertProperty>();

        public ConvertPolicyRule(in string internalName, in IEnumerable<ConvertProperty> properties) {
            InternalName = internalName;
            Properties = properties;
        }

        /// <summary>
        /// Returns true whenever the internal name matches and the rule has properties, even if
        /// none of them exist on the item. Single relies on the duplicate check done while loading.
        /// A lambda result is used if one was compiled, otherwise the literal; a null from either
        /// leaves the item's value unchanged.
        /// </summary>
        public bool ApplyTo(in DesignerItem item, in ConvertContext context) 
        {
            if (item.Content.InternalName == InternalName 
                && Properties.Count() > 0) 
            {
                var commonProps = item.Content.Properties.Keys.Intersect(Properties.Select(p => p.Name)).ToList();
                foreach (string propName in commonProps) {
                    var prop = Properties.Single(p => p.Name == propName);
                    string newValue = prop.ValueFunc == null ? prop.Value 
                        : prop.ValueFunc(new ConvertPolicyContext(item, propName, context));
                    if(newValue != null) {
                        item.Content.Properties[propName].Value = newValue;
                    }
                }
                return true;
            }
            return false;
        }
    }

    class ConvertPolicy : ConvertProperty.IFriendForProperty
    {
        /// <summary>
        /// No paths gives the shared Empty policy; otherwise files A, B, C load in order and yield
        /// join(join(A, B), C).
        /// </summary>
        public static async Task<ConvertPolicy> LoadFromFileAsync(
            IEnumerable<string> filesPaths, BlocksPalette blocksPalette) 
        {
            if (filesPaths.Count() == 0) {
                return Empty;
            }
            var resultPolicy = await loadOneFileAsync(filesPaths.First(), blocksPalette);

            foreach (var filePath in filesPaths.Skip(1)) {
                var policy = await loadOneFileAsync(filePath, blocksPalette);
                resultPolicy = joinPolicies(resultPolicy, policy);
            }

            return resultPolicy;
        }
        public static ConvertPolicy LoadFromFile(
            in IEnumerable<string> filesPaths, in BlocksPalette blocksPalette) 
        {
            return LoadFromFileAsync(filesPaths, blocksPalette).GetAwaiter().GetResult();
        }

        public static readonly ConvertPolicy Empty = new ConvertPolicy();

        private string _fileName { get => Path.GetFileNameWithoutExtension(_filePath); }
        private readonly string _filePath = null;

        [JsonProperty]
        private IEnumerable<ConvertPolicyRule> BlocksCorrectors { get; set; } = new List<ConvertPolicyRule>();

        /// <summary>
        /// Nullable so that null means the file left it unset, which joinPolicies needs for its
        /// duplicate check; IgnoreAndPopulate with this DefaultValue keeps a missing key null.
        /// Unset reads as true here and for IsCollapsedTryCatch, and as 40000 for the wait.
        /// </summary>
        [DefaultValue(null)]
        [JsonProperty]
        private bool? IsSimplifyTryCatch { get; set; } = null;
        [JsonIgnore]
        public bool IsSimplifyTryCatchValue { get => IsSimplifyTryCatch ?? true; }

        [DefaultValue(null)]
        [JsonProperty]
        private bool? IsCollapsedTryCatch { get; set; } = null;
        [JsonIgnore]
        public bool IsCollapsedTryCatchValue { get => IsCollapsedTryCatch ?? true; }

        [DefaultValue(null)]
        [JsonProperty]
        private int? WaitForExitDTSerializerMillisecs { get; set; } = null;
        [JsonIgnore]
        public int WaitForExitDTSerializerMillisecsValue { get => WaitForExitDTSerializerMillisecs ?? 40000; }

        private readonly IReadOnlyDictionary<string, ConvertPolicyRule> _rulesDic = new Dictionary<string, ConvertPolicyRule>();

        private ConvertPolicy(in string filePath, in IReadOnlyDictionary<string, ConvertPolicyRule> rulesDic,
            in bool? isSimplifyTryCatch, in bool? isCollapsedTryCatch, in int? waitForExitDTSerializerMillisecs) 
        {
            _filePath = filePath;
            _rulesDic = rulesDic;
            IsSimplifyTryCatch = isSimplifyTryCatch;
            IsCollapsedTryCatch = isCollapsedTryCatch;
            WaitForExitDTSerializerMillisecs = waitForExitDTSerializerMillisecs;
        }
        private ConvertPolicy() { }

        public bool ApplyTo(in DesignerItem item, in ConvertContext context) 
        {
            if (_rulesDic.ContainsKey(item.Content.InternalName)) {
                return _rulesDic[item.Content.InternalName].ApplyTo(item, context);
            }
            return false;
        }

        #region loadFromFile members
        /// <summary>
        /// Matches the shortest text from &lt;&lt; to the next &gt;&gt;; Singleline lets an
        /// expression span lines.
        /// </summary>
        static readonly Regex exprSugarRegex = new Regex(@"(?<expr><<.+?>>)", RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// Takes the comma-separated namespace list after a //#imports: marker, up to the end of
        /// that line.
        /// </summary>
        static readonly Regex importsRegex = new Regex(@"//#imports:\s*(?<imports>.+)", RegexOptions.Compiled);
        /// <summary>
        /// Matches a single parameter, with or without parentheses, followed by =&gt;, such as "x
        /// =&gt; x.Value"; "(a, b) =&gt;" does not match and stays a literal.
        /// </summary>
        static readonly Regex lambdaRegex = new Regex(@"^\(?\s*\w+\s*\)?\s*=>", RegexOptions.Compiled); // (foo => foo.Value)
        
        /// <summary>
        /// Sugar is replaced before the imports search and deserialization, so both see the
        /// converted text. Referencing this assembly lets lambdas use ConvertPolicyContext. Each
        /// rule must name a palette block, repeat no property and use only the block's own
        /// properties, or throwEx reports it. ToDictionary throws if two rules share an internal
        /// name.
        /// </summary>
        static async Task<ConvertPolicy> loadOneFileAsync(string filePath, BlocksPalette blocksPalette) {

            var json = File.ReadAllText(filePath);
            json = replaceExprSugar(in json);
            var policyName = Path.GetFileNameWithoutExtension(filePath);
            var options = Microsoft.CodeAnalysis.Scripting.ScriptOptions.Default
                .AddReferences(typeof(ConvertPolicyContext).Assembly);

            var importsMatch = importsRegex.Match(json);
            if (importsMatch.Success) {
                // For "//#imports: System.Linq, System.IO" this yields System.Linq and System.IO;
                // empty entries are dropped.
                var imports = importsMatch.Groups["imports"].Value.Split(',', System.StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray();
                options = options.AddImports(imports);
            }

            var policy = JsonConvert.DeserializeObject<ConvertPolicy>(json, new JsonSerializerSettings {
                DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate,
            });

            var rules = policy.BlocksCorrectors ?? new List<ConvertPolicyRule>();

            foreach (var rule in rules) 
            {
                if (! blocksPalette.AllKeys.Contains(rule.InternalName)) {
                    throw new System.Exception($"{nameof(ConvertPolicy)} '{policyName}' contains rule with unexpected '{rule.InternalName}' {nameof(rule.InternalName)}.");
                }

                var duplicates = rule.Properties
                    .GroupBy(x => x.Name)
                    .Where(g => g.Count() > 1)
                    .Select(y => y.Key)
                    .ToList();
                if (duplicates.Count > 0) {
                    string message = $"Properties list contains duplicates: [{string.Join(", ", duplicates)}].";
                    throwEx(policyName, rule, message);
                }

                var item = blocksPalette[rule.InternalName];
                foreach (var prop in rule.Properties) 
                {
                    if (!item.Properties.Keys.Contains(prop.Name)) {
                        string message = "Properties list contains unexpected '" + prop.Name + "' property name.";
                        throwEx(policyName, rule, message);
                    }

                    // A null value has nothing to compile and later leaves the item unchanged.
                    if (prop.Value == null) { continue; }

                    // Any exception here, compile errors included, is rethrown through throwEx
                    // with the property name in front of its message.
                    try {
                        if (lambdaRegex.IsMatch(prop.Value.TrimStart())) { // is lambda
                            var exprFunc = await CSharpScript.EvaluateAsync<Func<ConvertPolicyContext, string>>(prop.Value.Trim(), options);
                            ConvertProperty.IFriendForProperty.setValueFunc(prop, exprFunc);
                        }
                    }
                    catch(Exception ex) {
                        var message = $"property='{prop.Name}': " + ex.Message;
                        throwEx(policyName, rule, message);
                    }
                }
            }

            IReadOnlyDictionary<string, ConvertPolicyRule> rulesDic = rules.ToDictionary(r => r.InternalName);
            return new ConvertPolicy(filePath, rulesDic, policy.IsSimplifyTryCatch, policy.IsCollapsedTryCatch, policy.WaitForExitDTSerializerMillisecs);
        }

        /// <summary>
        /// Each &lt;&lt;...&gt;&gt; span becomes its inner text serialized as a JSON string, so
        /// quotes and line breaks need no escaping in the file: &lt;&lt;x =&gt; "a"&gt;&gt; becomes
        /// "x =&gt; \"a\"".
        /// </summary>
        static string replaceExprSugar(in string json) {
            string funcForReplace(string g) { 
                return JsonConvert.SerializeObject(g.Trim().TrimStart("<<").TrimEnd(">>"));
            }
            return json.ReplaceGroups(in exprSugarRegex,
                ("expr", funcForReplace)
            );
        }

        /// <summary>
        /// Never returns; the message is prefixed with the policy name and the rule's internal
        /// name.
        /// </summary>
        static void throwEx(string policyName, in ConvertPolicyRule rule, string message) {
            throw new System.Exception($"{nameof(ConvertPolicy)} '{policyName}', {nameof(rule.InternalName)}='{rule.InternalName}': {message}");
        }

        /// <summary>
        /// A scalar setting may be set in only one of the two policies; since the result keeps
        /// whichever was set, a setting repeated in any two of several files is caught. Rules for
        /// one block are merged only if their property names are disjoint.
        /// </summary>
        static ConvertPolicy joinPolicies(in ConvertPolicy policy1, in ConvertPolicy policy2) {
            //check Duplicate
            foreach (var selector in new Expression<Func<ConvertPolicy, bool?>>[] {
                p => p.IsSimplifyTryCatch,
                p => p.IsCollapsedTryCatch,
            }) {
                duplicatePropertyCheck(in policy1, in policy2, in selector);
            }
            Expression<Func<ConvertPolicy, int?>> waitForExitExpression = p => p.WaitForExitDTSerializerMillisecs;
            duplicatePropertyCheck(in policy1, in policy2, in waitForExitExpression);

            //join Rules
            var rulesDic = new Dictionary<string, ConvertPolicyRule>(policy1._rulesDic);

            foreach (var rule in policy2._rulesDic) 
            {
                if (rulesDic.ContainsKey(rule.Key)) {
                    var existingRule = rulesDic[rule.Key];
                    var commonProps = existingRule.Properties.Select(p => p.Name).Intersect(rule.Value.Properties.Select(p => p.Name));
                    if (commonProps.Count() > 0) {
                        throw new Exception($"The [{policy1._fileName}, {policy2._fileName}] {nameof(ConvertPolicy)} duplicate definition of the [{string.Join(", ", commonProps)}] properties for the {rule.Key} Block.");
                    }
                    // Union keeps every property here, since the names were just proved disjoint.
                    // A new rule is built instead of mutating existingRule.
                    rulesDic[rule.Key] = new ConvertPolicyRule(rule.Key, rulesDic[rule.Key].Properties.Union(rule.Value.Properties).ToList());
                }
                else {
                    rulesDic.Add(rule.Key, rule.Value);
                }
            }

            // ?? picks the single defined value, as the checks above ruled out both being set.
            return new ConvertPolicy(
                policy1._fileName + ", " + policy2._fileName,
                rulesDic,
                policy1.IsSimplifyTryCatch ?? policy2.IsSimplifyTryCatch,
                policy1.IsCollapsedTryCatch ?? policy2.IsCollapsedTryCatch,
                policy1.WaitForExitDTSerializerMillisecs ?? policy2.WaitForExitDTSerializerMillisecs
            );
        }
        /// <summary>
        /// The selector's body is cast to MemberExpression, so it must be a plain property access;
        /// its name goes into the message, thrown only when both policies hold a value.
        /// </summary>
        static void duplicatePropertyCheck<T>(in ConvertPolicy policy1, in ConvertPolicy policy2, in Expression<Func<ConvertPolicy, T?>> getPropExpression) where T : struct {
            string propName = ((MemberExpression)getPropExpression.Body).Member.Name;
            var getPropValueFunc = getPropExpression.Compile();
            if (getPropValueFunc(policy1).HasValue && getPropValueFunc(policy2).HasValue) {
                throw new Exception($"The [{policy1._fileName}, {policy2._fileName}] {nameof(ConvertPolicy)} duplicate definition of the '{propName}' property.");
            }
        }

        #endregion // loadFromFile members
    }
}
