// Stand-in for the outside CodeCompiler library: compiles C# or Visual Basic source with Roslyn.
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.VisualBasic;

namespace CodeCompiler
{
    public class Compiler
    {
        public static string NetFrameworkDirectory => throw new NotImplementedException();

        public static Compiler CreateCSharpCompiler(bool isPrintOutputCompilationToFile, CSharpParseOptions parseOptions)
            => throw new NotImplementedException();

        public static Compiler CreateVisualBasicCompiler(bool isPrintOutputCompilationToFile, VisualBasicParseOptions parseOptions)
            => throw new NotImplementedException();

        public void InsertReferencesFolderAsFirst(string folder) => throw new NotImplementedException();

        public void AddDefaultReferences(Action<string> onError = null) => throw new NotImplementedException();

        public void RemoveNonDefaultReferences() => throw new NotImplementedException();

        public MetadataReference AddAssembly(in string assemblyPath) => throw new NotImplementedException();

        public bool CompileToDll(in string code, in string dllPath, in Action<string> onError) => throw new NotImplementedException();

        public Assembly CompileToAssembly(string code, string dllPath, Action<string> onError) => throw new NotImplementedException();
    }
}
