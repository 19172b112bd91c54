/*
 * Builds a code stage from its XML element. After the base stage fields are read, it keeps the
 * trimmed CDATA code text and stores the input and output parameters as lists. GetValidName turns
 * the stage name into an identifier for VB or C# output.
 */
using System.Linq.Expressions;
using System.Xml.Linq;

using CodeCompiler;

using Helpers;

using SherpaCore.Models;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XCode : XStage {

    public XCode(in XElement xElement, in XSubsheet xSubsheet, in int index) : base(xElement, xSubsheet, index) {
        Should.True(() => Type == StageTypesEm.Code);
        // Surrounding whitespace in the CDATA is dropped before the text is stored.
        Code = xElement.GetChild("code").GetCData().Trim();
        // Both sequences are copied into lists once, so later enumeration does not run GetInputs
        // or GetOutputs again.
        InParams = GetInputs().ToList();
        OutParams = GetOutputs().ToList();
    }

    /// <summary>
    /// this is, in fact, a text field
    /// </summary>
    public string Code { get; }

    public IEnumerable<XParam> InParams {
        get;
    }

    public IEnumerable<XParam> OutParams {
        get;
    }
    public string GetValidName(in ExpressionLangEm lang) {
        // The language picks which builder makes the identifier. Any other ExpressionLangEm value
        // throws.
        return lang switch {
            ExpressionLangEm.VB => VbClassBuilder.GetIdentifier(Name),
            ExpressionLangEm.C_Sharp => CsClassBuilder.GetIdentifier(Name),
            _ => throw new Exception($"Unknown language: {lang}")
        };
    }
}
