/*
 * Wraps a Read stage element and builds one XReadStep per step child, in document order. The steps
 * are kept as a list that feeds printing, hashing, equality and copying.
 */
using System.Diagnostics;
using System.Linq.Expressions;
using System.Text;
using System.Xml.Linq;
using Helpers;
namespace BluePrismCnv.Business.BluePrism.Models;
public record XRead : XStage
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IEnumerable<XReadStep> steps;
    public XRead(XElement xElement, XSubsheet xSubsheet, int index) : base(xElement, xSubsheet, index)
    {
        Expression<Func<bool>> condition = ()
            => Type == StageTypesEm.Read;
        Should.True(condition);
        // Each step receives this while the constructor is still running, so steps is not yet
        // assigned when the XReadStep constructors execute. ToList builds all the steps once,
        // here.
        steps = XmlHelper.GetChildren(xElement, "step").Select(x => new XReadStep(x, this)).ToList();
    }
    public IEnumerable<XReadStep> Steps => steps;
    public override string ToString()
    {
        var b = new StringBuilder();
        _ = b.Append(nameof(XRead));
        _ = b.Append(" { ");
        if (PrintMembers(b)) b.Append(' ');
        _ = b.Append('}');
        return b.ToString();
    }
    protected override bool PrintMembers(StringBuilder builder)
    {
        if (base.PrintMembers(builder)) builder.Append(", ");
        _ = builder.Append("Steps = ");
        _ = builder.Append(Steps);
        return true;
    }
    public override int GetHashCode()
    {
        return (base.GetHashCode() * -1521134295) + EqualityComparer<IEnumerable<XReadStep>>.Default.GetHashCode(steps);
    }
    public virtual bool Equals(XRead? other)
    {
        // Steps compare by list reference, so on this field only records that share the same list,
        // such as a with-copy, can be equal.
        return (object)this == other || (base.Equals(other) && EqualityComparer<IEnumerable<XReadStep>>.Default.Equals(steps, other.steps));
    }
    protected XRead(XRead original) : base(original)
    {
        steps = original.steps;
    }
}
