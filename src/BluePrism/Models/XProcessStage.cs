/*
 * Wraps a Process stage element and parses the GUID in its processid child. That id is added to
 * printing, hashing, equality and the copy constructor on top of XStage.
 */
using System.Diagnostics;
using System.Linq.Expressions;
using System.Text;
using System.Xml.Linq;
using Helpers;
namespace BluePrismCnv.Business.BluePrism.Models;
public record XProcessStage : XStage
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Guid processId;
    public XProcessStage(XElement xElement, XSubsheet xSubsheet, int index) : base(xElement, xSubsheet, index)
    {
        Expression<Func<bool>> condition = ()
            => Type == StageTypesEm.Process;
        Should.True(condition);
        // Guid.Parse throws a FormatException when the inner XML is not valid GUID text, so a
        // malformed id aborts construction.
        processId = Guid.Parse(XmlHelper.InnerXml(XmlHelper.GetChild(Element, "processid")));
    }
    public Guid ProcessId => processId;
    public override string ToString()
    {
        var b = new StringBuilder();
        _ = b.Append(nameof(XProcessStage));
        _ = b.Append(" { ");
        if (PrintMembers(b)) b.Append(' ');
        _ = b.Append('}');
        return b.ToString();
    }
    protected override bool PrintMembers(StringBuilder builder)
    {
        if (base.PrintMembers(builder)) builder.Append(", ");
        _ = builder.Append("ProcessId = ");
        _ = builder.Append(ProcessId.ToString());
        return true;
    }
    public override int GetHashCode()
    {
        // Multiplies the base hash and adds the id's hash, so two stages that differ only in
        // ProcessId usually hash differently.
        return (base.GetHashCode() * -1521134295) + EqualityComparer<Guid>.Default.GetHashCode(processId);
    }
    public virtual bool Equals(XProcessStage? other)
    {
        return (object)this == other || (base.Equals(other) && EqualityComparer<Guid>.Default.Equals(processId, other.processId));
    }
    protected XProcessStage(XProcessStage original) : base(original)
    {
        // Guid is a value type, so the copy holds its own id value.
        processId = original.processId;
    }
}
