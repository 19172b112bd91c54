using System.Xml.Linq;
using static Helpers.XmlHelper;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XWriteStep : XStep
{
    #region Constructors

    public XWriteStep(in XElement xElement, in XStage xStage)
        : base(xElement, xStage)
    {
        // Keeps the raw expr attribute text; nothing here parses or validates the expression.
        Expression = GetAttribute(xElement, "expr");
    }

    #endregion

    #region Properties and indexers

    /// <summary>
    /// The text transform expression to be executed. 
    /// Type: String
    /// </summary>
    public string Expression { get; }

    #endregion
}
