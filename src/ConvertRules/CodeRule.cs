/*
 * Converts a Blue Prism code stage into one designer block, choosing the path by whether the
 * owning process has a DLL. Without a DLL, the stage's source and its parameters are serialized
 * into the configuration of an InvokeCSharpCode or InvokeVBCode block. With a DLL, a PowerShell
 * script is built instead: it loads the referenced assemblies and the process DLL, copies external
 * DLLs next to the object, calls the action on the class's static Instance with out-parameters
 * passed by reference, and then writes them back. Both paths return a result tied to the stage's
 * subsheet and next id, and _convert then sets the display name.
 */
using BluePrismCnv.Business.BluePrism.Models;
using CodeCompiler;
using Helpers;
using SherpaCore;
using SherpaCore.Models;
using System.Text;
using System.Text.RegularExpressions;

namespace BluePrismCnv.Business.ConvertRules
{
    internal class CodeRule : Rule<CodeRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);

            var xCode = (XCode)xStage;

            // Each converter asserts its HasDll condition with Should, so this branch must stay in
            // step with those checks.
            var result = xCode.Subsheet.Process.HasDll ? convertInvokeExpressionBlock(xCode, contex) : convertInvokeCodeBlock(xCode, contex);

            _setDisplayName(result, xCode);

            return result;
        }

        /// <summary>
        /// Only the word "sub" is captured, so ReplaceGroup swaps just that word and keeps the
        /// original "exit" and spacing, e.g. "Exit  Sub" becomes "Exit  function". The trailing \b
        /// keeps "exit subroutine" from matching.
        /// </summary>
        private static readonly Regex exitSubRegex = new(@"\bexit\s+(?<sub>sub\b)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        internal static RuleConvertResult convertInvokeCodeBlock(in XCode xCode, in ConvertContext contex)
        {
            Should.False(xCode.Subsheet.Process.HasDll);

            // The null-forgiving dereferences mean a process without ProcessInfo or Language fails
            // here instead of producing a block.
            var bpProcessInstance = xCode.Subsheet.Process.ProcessInfo!;
            var invokedLanguage = bpProcessInstance.Language!.Value;

            // in blue prism 'exit sub' and 'exit function' works the same way, is sheme sub is equivalent to function
            var code = invokedLanguage != ExpressionLangEm.VBScript
                ? xCode.Code
                : exitSubRegex.ReplaceGroup(xCode.Code, "sub", _ => "function");

            var invokeCodeProp = new InvokeCodeJson { Code = code }
                .Initialize();
             
            foreach (var valueNS in bpProcessInstance.NamespaceImports)
            {
            }

            foreach (var valueNS in bpProcessInstance.AssemblyReferences)
            {
            }

            // When unwrapping reports an unsupported expression, an error is logged, but the
            // variable is still added with whatever expression came back.
            foreach (var param in xCode.InParams)
            {
                var typeInfo = TypeInfoBp.GetTypeInfo(param.ParamType);
                var (expression, isExpressionParamsSupported) = param.Expression.UnwrapSqureBrakets();

                if (isExpressionParamsSupported == false)
                {
                    contex.AddMessageToLogWithHead(MsgLevelEm.Error, xCode, $"'{param.Expression}' - unsupport expression parameters.");
                }

                invokeCodeProp.AddVariable(invokedLanguage,
                                           expression.ToIdentifier(),
                                           param.Name.ToIdentifier(),
                                           param.SherpaDirection.ToString(),
                                           typeInfo.GetArgType(invokedLanguage));
            }

            // Out-parameters are bound to the target stage's name instead of an expression.
            foreach (var param in xCode.OutParams)
            {
                var typeInfo = TypeInfoBp.GetTypeInfo(param.ParamType);

                invokeCodeProp.AddVariable(invokedLanguage,
                                           param.Stage.ToIdentifier(),
                                           param.Name.ToIdentifier(),
                                           param.SherpaDirection.ToString(),
                                           typeInfo.GetArgType(invokedLanguage));
            }

            // Any language other than CSharp, VBScript included, selects the VB block.
            var headItem = DesignerItem.Create(contex.BlocksPalette, invokedLanguage == ExpressionLangEm.CSharp ? "InvokeCSharpCode" : "InvokeVBCode",
                                               xCode.Stageid);

            var serializedCode = invokeCodeProp.Serialize();

            headItem.Content.Properties["Configuration"].Value = serializedCode.WrapWithQuotes();

            return new RuleConvertResult
            {
                HeadItem = headItem,
                SubsheetId = xCode.Subsheet.SubsheetId,
                NextId = xCode.NextId,
            };
        }

        internal static RuleConvertResult convertInvokeExpressionBlock(in XCode xCode, in ConvertContext contex)
        {
            Should.True(xCode.Subsheet.Process.HasDll);

            var process = xCode.Subsheet.Process;
            var bpProcessInstance = process.ProcessInfo!;
            var headItem = DesignerItem.Create(contex.BlocksPalette, "InvokeExpression", xCode.Stageid);

            var obj = xCode.Subsheet.Process.Object;

            var targetObctsLibFolderPath = Path.GetDirectoryName(contex.ObjectsLib.LibraryFolder)!;
            // With no object, the project folder is the target. Otherwise the target is a
            // subfolder named after the object, under the VBO folder or the library folder
            // depending on IsVbo.
            var targetObcjProcessLibFolderPath = obj == null ? contex.SherpaProjectFolder : Path.Combine(obj.LibInfo.IsVbo ? contex.ObjectsLib.VboFolder : contex.ObjectsLib.LibraryFolder, obj.Name);

            FileHelper.EnsureFolderExists(targetObcjProcessLibFolderPath);

            var scriptBuilder = new StringBuilder();

            foreach (var assembly in bpProcessInstance.AssemblyReferences)
            {
                // A relative name found in the .NET Framework directory gets no Add-Type line.
                // Full paths, and names not found there, fall through and are emitted.
                if (FileHelper.IsFullPath(assembly) == false)
                {
                    var fullPathRefAssembly = Path.Combine(Compiler.NetFrameworkDirectory, assembly);

                    if (File.Exists(fullPathRefAssembly))
                    {
                        continue;
                    }
                }

                var path = assembly;
                var srcAssembly = Path.Combine(contex.ConvertSettings.ExternalDllsFolder, Path.GetFileName(assembly));

                // A DLL is copied only when there is an object and the file exists in the external
                // DLLs folder. An existing target is never overwritten.
                if (obj != null && File.Exists(srcAssembly))
                {
                    var targetDll = Path.Combine(targetObcjProcessLibFolderPath, Path.GetFileName(assembly));

                    if (File.Exists(targetDll) == false)
                    {
                        File.Copy(srcAssembly, targetDll);
                    }

                    // A path under the library folder is made relative to that folder's parent,
                    // e.g. library C:\P\Lib and target C:\P\Lib\Obj\a.dll give Lib\Obj\a.dll.
                    if (targetDll.StartsWith(contex.ObjectsLib.LibraryFolder))
                    {
                        path = targetDll.Substring(Path.GetDirectoryName(contex.ObjectsLib.LibraryFolder)!.Length + 1);
                    }
                }

                scriptBuilder.AppendLine($"Add-Type -Path \"{path}\"");
            }

            // The header line is inserted at the top only when at least one Add-Type line was
            // written.
            if (scriptBuilder.Length > 0)
            {
                scriptBuilder.Insert(0, $"#Determine yourself which dll's are really needed here:{Environment.NewLine}");
            }

            string processLibFolder;

            // Without an object, the process DLL is looked up in the subsheet's folder under the
            // project folder. The error is logged, but the script is still built.
            if (obj == null)
            {
                contex.AddMessageToLogWithHead(MsgLevelEm.Error, xCode, "Expected not null object.");
                processLibFolder = xCode.Subsheet.GetAbsoluteFolder(contex.SherpaProjectFolder);
            }
            else
            {
                processLibFolder = targetObcjProcessLibFolderPath.Substring(Path.GetDirectoryName(contex.ObjectsLib.LibraryFolder)!.Length + 1);
            }

            scriptBuilder.AppendLine($"Add-Type -Path \"{Path.Combine(processLibFolder, $"{process.Name}.dll")}\"");

            // Each out-parameter gets a $__ temporary holding the stage's current value, so it can
            // be passed as [ref] to the call.
            foreach (var outParam in xCode.OutParams)
            {
                scriptBuilder.AppendLine($"$__{outParam.Stage.ToIdentifier()} = {IExConverters.convertExpression(outParam.Stage.WrapWithSqureBrackets(), contex, xCode, outParam)}");
            }

            var actionIdentifier = xCode.GetValidName(bpProcessInstance.Language!.Value);

            scriptBuilder.Append($"[{process.NamespaceIdentifier}.{process.ClassIdentifier}]::Instance.{actionIdentifier}");

            using (CodeCompiler.Braket.Round(scriptBuilder))
            {
                var allParams = new List<string>();

                // Arguments go in order: in-params first, then out-params. An in-param whose
                // conversion returns null becomes an empty string, so argument positions are kept.
                foreach (var inParam in xCode.InParams)
                {
                    var argExpression = IExConverters.convertExpression(inParam.Expression, contex, xCode, inParam);
                    allParams.Add(argExpression ?? "");
                }

                foreach (var outParam in xCode.OutParams)
                {
                    allParams.Add($"[ref] $__{outParam.Stage.ToIdentifier()}");
                }

                scriptBuilder.Append(String.Join(", ", allParams));
            }

            // The line break closing the call is added only when write-back lines follow.
            if (xCode.OutParams.Count() > 0)
            {
                scriptBuilder.AppendLine();
            }

            // After the call, each temporary is assigned back to the converted stage expression it
            // was read from.
            foreach (var outParam in xCode.OutParams)
            {
                scriptBuilder.AppendLine($"{IExConverters.convertExpression(outParam.Stage.WrapWithSqureBrackets(), contex, xCode, outParam)} = $__{outParam.Stage.ToIdentifier()}");
            }

            headItem.Content.Properties["Expression1"].Value = scriptBuilder.ToString();

            return new RuleConvertResult
            {
                HeadItem = headItem,
                SubsheetId = xCode.Subsheet.SubsheetId,
                NextId = xCode.NextId,
            };
        }
    }
}
