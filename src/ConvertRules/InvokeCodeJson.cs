using CodeCompiler;
using Newtonsoft.Json;
using SherpaCore.Models;

namespace BluePrismCnv.Business.ConvertRules
{
    /// <summary>
    /// Configuration of the InvokeCSharpCode and InvokeVBCode blocks: the code and the variables
    /// bound to its arguments, written as JSON.
    /// </summary>
    internal class InvokeCodeJson
    {
        internal record Variable(string Name, string Expression, string Direction, string Type);

        public string Code { get; init; }

        public List<Variable> Variables { get; private set; }

        /// <summary>
        /// Starts the configuration with no variables.
        /// </summary>
        public InvokeCodeJson Initialize()
        {
            Variables = new List<Variable>();
            return this;
        }

        /// <summary>
        /// Binds the variable of the expression to the argument name, made a valid identifier of
        /// the code's language (Visual Basic for every language but C#, as the VB block runs them).
        /// </summary>
        public void AddVariable(ExpressionLangEm lang, string expression, string name, string direction, string argType)
            => Variables.Add(new Variable(
                lang == ExpressionLangEm.CSharp ? CsClassBuilder.GetIdentifier(name) : VbClassBuilder.GetIdentifier(name),
                expression, direction, argType));

        public string Serialize() => JsonConvert.SerializeObject(this);
    }
}
