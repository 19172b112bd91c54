/*
 * Builds a choice-start stage from its XML element. The base stage fields are read first, and then
 * each choice element becomes an XChoice.
 */
using System.Linq.Expressions;
using System.Xml.Linq;

using Helpers;

using static Helpers.XmlHelper;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XChoiceStart : XStage {

    public XChoiceStart(XElement xElement, XSubsheet xSubsheet, int index) : base(xElement, xSubsheet, index) {
        Should.True(() => Type == StageTypesEm.ChoiceStart);
        // The stage must carry no success link. Its branches come from the choices' OnTrueId
        // values.
        Should.True(() => OnSuccessId == null);
        // Choices keeps document order. A missing ontrue element leaves OnTrueId null, while
        // ontrue text that is present must parse as a Guid.
        Choices = Element.GetChild("choices")!.GetChildren("choice").Select(x => new XChoice(Expression: x.GetAttribute("expression")!, Name: x.GetChild("name")!.InnerXml(), OnTrueId: x.GetChild("ontrue") is { } xOnTrue ? Guid.Parse(xOnTrue.InnerXml()) : null)).ToList();
    }

    public IEnumerable<XChoice> Choices { get; init; }
}
