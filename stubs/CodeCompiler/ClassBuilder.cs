// Stand-in for the outside CodeCompiler library: builds the source of a class.
using System.Text;

namespace CodeCompiler
{
    public abstract class ClassBuilder
    {
        public enum ModifiersEm
        {
            Public,
            PublicStatic,
        }

        public ClassBuilder AddUsing(params string[] namespaces) => throw new NotImplementedException();

        public ClassBuilder AddMember(in string memberCode) => throw new NotImplementedException();

        public ClassBuilder AddMember(in StringBuilder memberCode) => throw new NotImplementedException();

        public ClassBuilder AddMember(in ClassBuilder nestedClass) => throw new NotImplementedException();

        public ClassBuilder AddLine(in int count) => throw new NotImplementedException();
    }

    public class CsClassBuilder : ClassBuilder
    {
        public CsClassBuilder(in string name, in ModifiersEm modifiers, in string namespaceName) => throw new NotImplementedException();

        public static string GetIdentifier(in string name) => throw new NotImplementedException();
    }

    public class VbClassBuilder : ClassBuilder
    {
        public VbClassBuilder(in string name, in ModifiersEm modifiers, in string namespaceName) => throw new NotImplementedException();

        public static string GetIdentifier(in string name) => throw new NotImplementedException();
    }

    /// <summary>
    /// Writes an opening bracket now and the closing one when disposed.
    /// </summary>
    public class Braket : IDisposable
    {
        public Braket(in StringBuilder builder, in string left, in string right, in bool closeOnNewLine, in string startNewLine)
            => throw new NotImplementedException();

        public static Braket Round(in StringBuilder builder, in string newLine = null) => throw new NotImplementedException();

        public static Braket Curly(in StringBuilder builder, in string newLine = null) => throw new NotImplementedException();

        public void Dispose() => throw new NotImplementedException();
    }
}
