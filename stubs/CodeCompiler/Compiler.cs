// Stand-in for the outside CodeCompiler library: compiles C# or Visual Basic source with Roslyn.
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Runtime.InteropServices;
using System.Runtime.Loader;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.VisualBasic;

namespace CodeCompiler
{
    /// <summary>
    /// One language, its parse options and a set of references: the runtime's assemblies (the
    /// defaults) plus the ones added by AddAssembly. Errors are reported through callbacks, never thrown.
    /// </summary>
    public class Compiler
    {
        private readonly bool isPrintOutputCompilationToFile;
        private readonly ParseOptions parseOptions;
        private readonly List<string> referencesFolders = new List<string>();
        private readonly Dictionary<string, MetadataReference> defaultReferences = new Dictionary<string, MetadataReference>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, MetadataReference> otherReferences = new Dictionary<string, MetadataReference>(StringComparer.OrdinalIgnoreCase);

        private Compiler(bool isPrintOutputCompilationToFile, ParseOptions parseOptions)
        {
            this.isPrintOutputCompilationToFile = isPrintOutputCompilationToFile;
            this.parseOptions = parseOptions;
        }

        /// <summary>
        /// The folder of the running runtime's assemblies (System.Data.dll, Microsoft.VisualBasic.dll, …).
        /// </summary>
        public static string NetFrameworkDirectory => Path.TrimEndingDirectorySeparator(RuntimeEnvironment.GetRuntimeDirectory());

        public static Compiler CreateCSharpCompiler(bool isPrintOutputCompilationToFile, CSharpParseOptions parseOptions)
            => new Compiler(isPrintOutputCompilationToFile, parseOptions ?? CSharpParseOptions.Default);

        public static Compiler CreateVisualBasicCompiler(bool isPrintOutputCompilationToFile, VisualBasicParseOptions parseOptions)
            => new Compiler(isPrintOutputCompilationToFile, parseOptions ?? VisualBasicParseOptions.Default);

        private bool isVisualBasic => parseOptions is VisualBasicParseOptions;

        /// <summary>
        /// AddAssembly looks for a bare file name in this folder before the ones inserted earlier and
        /// before the runtime folder. A null, empty or missing folder is ignored.
        /// </summary>
        public void InsertReferencesFolderAsFirst(string folder)
        {
            if (!string.IsNullOrWhiteSpace(folder) && Directory.Exists(folder))
            {
                referencesFolders.Insert(0, Path.GetFullPath(folder));
            }
        }

        /// <summary>
        /// References every managed assembly of the runtime folder; native files are skipped.
        /// </summary>
        public void AddDefaultReferences(Action<string> onError = null)
        {
            var folder = NetFrameworkDirectory;
            string[] files;
            try
            {
                files = Directory.GetFiles(folder, "*.dll");
            }
            catch (Exception e)
            {
                onError?.Invoke($"Cannot read the runtime folder '{folder}': {e.Message}");
                return;
            }
            foreach (var file in files)
            {
                try
                {
                    if (!defaultReferences.ContainsKey(file) && isManagedAssembly(file))
                    {
                        defaultReferences[file] = MetadataReference.CreateFromFile(file);
                    }
                }
                catch (Exception e)
                {
                    onError?.Invoke($"Cannot reference '{file}': {e.Message}");
                }
            }
            if (isVisualBasic && !defaultReferences.ContainsKey(Path.Combine(folder, "Microsoft.VisualBasic.dll")))
            {
                onError?.Invoke($"Microsoft.VisualBasic.dll was not found in '{folder}'.");
            }
        }

        public void RemoveNonDefaultReferences() => otherReferences.Clear();

        /// <summary>
        /// Adds a reference by full path, or by a bare file name looked up in the inserted folders,
        /// then the runtime folder, then the same version of the other shared frameworks (Windows
        /// Desktop, ASP.NET Core). Returns the existing reference when the file is already
        /// referenced, and null when it is not found or is not a managed assembly.
        /// </summary>
        public MetadataReference AddAssembly(in string assemblyPath)
        {
            var path = resolve(assemblyPath);
            if (path == null)
            {
                return null;
            }
            if (defaultReferences.TryGetValue(path, out var existing) || otherReferences.TryGetValue(path, out existing))
            {
                return existing;
            }
            try
            {
                return isManagedAssembly(path) ? otherReferences[path] = MetadataReference.CreateFromFile(path) : null;
            }
            catch (IOException)
            {
                return null;
            }
        }

        /// <summary>
        /// Compiles a library to dllPath. Each error goes to onError with its line; on failure no
        /// dll is left at dllPath.
        /// </summary>
        public bool CompileToDll(in string code, in string dllPath, in Action<string> onError)
        {
            var image = compile(code, dllPath, onError);
            try
            {
                if (image == null)
                {
                    if (File.Exists(dllPath))
                    {
                        File.Delete(dllPath);
                    }
                    return false;
                }
                File.WriteAllBytes(dllPath, image);
                return true;
            }
            catch (Exception e)
            {
                onError?.Invoke($"Cannot write '{dllPath}': {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// Compiles in memory and loads the result (null after reporting the errors). dllPath may be
        /// null; when given, the dll is also written there. Added references are loaded from their
        /// files when the assembly needs them.
        /// </summary>
        public Assembly CompileToAssembly(string code, string dllPath, Action<string> onError)
        {
            var image = compile(code, dllPath, onError);
            if (image == null)
            {
                return null;
            }
            try
            {
                if (dllPath != null)
                {
                    File.WriteAllBytes(dllPath, image);
                }
                var paths = otherReferences.Keys.ToList();
                var loadContext = new AssemblyLoadContext(null);
                loadContext.Resolving += (context, name) =>
                    paths.FirstOrDefault(p => string.Equals(Path.GetFileNameWithoutExtension(p), name.Name, StringComparison.OrdinalIgnoreCase)) is string p
                        ? context.LoadFromAssemblyPath(p)
                        : null;
                return loadContext.LoadFromStream(new MemoryStream(image));
            }
            catch (Exception e)
            {
                onError?.Invoke($"Cannot load the compiled assembly: {e.Message}");
                return null;
            }
        }

        /// <summary>
        /// Returns the dll image, or null after reporting each error diagnostic. VB code gets the
        /// project-level import of Microsoft.VisualBasic that VB projects have (vbCrLf, Len, Mid, …).
        /// </summary>
        private byte[] compile(string code, string dllPath, Action<string> onError)
        {
            var assemblyName = string.IsNullOrEmpty(dllPath) ? "Compiled_" + Guid.NewGuid().ToString("N") : Path.GetFileNameWithoutExtension(dllPath);
            var references = defaultReferences.Values.Concat(otherReferences.Values);
            Compilation compilation = isVisualBasic
                ? VisualBasicCompilation.Create(assemblyName,
                    new[] { VisualBasicSyntaxTree.ParseText(code ?? "", (VisualBasicParseOptions)parseOptions) },
                    references,
                    new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary,
                        globalImports: new[] { GlobalImport.Parse("Microsoft.VisualBasic") }))
                : CSharpCompilation.Create(assemblyName,
                    new[] { CSharpSyntaxTree.ParseText(code ?? "", (CSharpParseOptions)parseOptions) },
                    references,
                    new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            using var stream = new MemoryStream();
            var result = compilation.Emit(stream);
            if (isPrintOutputCompilationToFile && !string.IsNullOrEmpty(dllPath))
            {
                printOutput(dllPath, result);
            }
            foreach (var error in result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error))
            {
                onError?.Invoke(error.ToString());
            }
            return result.Success ? stream.ToArray() : null;
        }

        /// <summary>
        /// Writes the errors and warnings into `Name.compilation.txt` beside the dll.
        /// </summary>
        private static void printOutput(string dllPath, Microsoft.CodeAnalysis.Emit.EmitResult result)
        {
            var lines = result.Diagnostics.Where(d => d.Severity >= DiagnosticSeverity.Warning).Select(d => d.ToString()).Prepend(result.Success ? "Compilation succeeded." : "Compilation failed.");
            try
            {
                File.WriteAllLines(Path.ChangeExtension(dllPath, ".compilation.txt"), lines);
            }
            catch (IOException)
            {
            }
        }

        private string resolve(string assemblyPath)
        {
            if (string.IsNullOrWhiteSpace(assemblyPath))
            {
                return null;
            }
            if (Path.IsPathFullyQualified(assemblyPath))
            {
                return File.Exists(assemblyPath) ? Path.GetFullPath(assemblyPath) : null;
            }
            var runtimeFolder = NetFrameworkDirectory;
            var sharedFrameworks = Path.GetDirectoryName(Path.GetDirectoryName(runtimeFolder));
            var otherFrameworks = Directory.Exists(sharedFrameworks)
                ? Directory.GetDirectories(sharedFrameworks).Select(f => Path.Combine(f, Path.GetFileName(runtimeFolder))).Where(f => f != runtimeFolder)
                : Enumerable.Empty<string>();
            foreach (var folder in referencesFolders.Append(runtimeFolder).Concat(otherFrameworks))
            {
                var found = findFile(folder, assemblyPath);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The file in the folder, matched without regard to case, with ".dll" added when the name
        /// does not end in .dll or .exe.
        /// </summary>
        private static string findFile(string folder, string name)
        {
            if (!Directory.Exists(folder))
            {
                return null;
            }
            var hasExtension = name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase);
            var candidates = hasExtension ? new[] { name } : new[] { name, name + ".dll" };
            foreach (var candidate in candidates)
            {
                var path = Path.GetFullPath(Path.Combine(folder, candidate));
                if (File.Exists(path))
                {
                    return path;
                }
                var directory = Path.GetDirectoryName(path);
                var match = Directory.Exists(directory)
                    ? Directory.EnumerateFiles(directory).FirstOrDefault(f => string.Equals(Path.GetFileName(f), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase))
                    : null;
                if (match != null)
                {
                    return match;
                }
            }
            return null;
        }

        private static bool isManagedAssembly(string path)
        {
            try
            {
                using var reader = new PEReader(File.OpenRead(path));
                return reader.HasMetadata && reader.GetMetadataReader().IsAssembly;
            }
            catch (BadImageFormatException)
            {
                return false;
            }
        }
    }
}
