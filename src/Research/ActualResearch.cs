/*
 * Manual experiments that each end at a debugger break for inspection. The palette test checks
 * that two lookups of the same block give independent objects, so editing one leaves the other
 * unchanged. The stage test parses a sample Resume stage element. The compiler test builds a small
 * C# 7 class both to a DLL file and in memory, then calls its method through dynamic dispatch.
 */
using CodeCompiler;
using DiagramDesigner;
using Helpers;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Scripting;
using SherpaCore;
using SherpaCore.Models;
using System.Numerics;
using System.Xml.Linq;

namespace BluePrismCnv.Business.Research
{
    public class ActualResearch
    {
        public static void SherpaXmlTest1(in string mainToolboxXamlFile)
        {
            var bp = new BlocksPalette(mainToolboxXamlFile);
            var x = bp["Start"];
            var y = bp["Start"];
            // Both lookups start with equal values, so the later inequality can only come from the
            // edits made to y.
            Should.True(x.DisplayName == y.DisplayName);
            Should.True(x.Properties["Variable3"].Value == y.Properties["Variable3"].Value);
            y.DisplayName = "newDisplayName";
            y.Properties["Variable3"].Value = "qqq";
            // These pass only if bp["Start"] returns a separate copy on each call rather than one
            // shared block.
            Should.False(x.DisplayName == y.DisplayName);
            Should.False(x.Properties["Variable3"].Value == y.Properties["Variable3"].Value);


            System.Diagnostics.Debugger.Break();
        }

        public static void BluePrismXmlTest1(string mainToolboxXamlFile, in string bluePrismProjectFile)
        {
            #region stage
            // The parsed element is not used further; it is only there to look at when the break
            // below is hit.
            var proc = XElement.Parse(@"
            <stage stageid=""faa4f5fb-1e47-46a0-95e3-258f64138b6a"" name =""Resume2"" type =""Resume"" >
                <subsheetid>c3e8b3cf-3416-44ca-b944-129e0093feed</subsheetid>
                <loginhibit/>
                <display x=""450"" y =""660"" />
                <onsuccess>d44dd57b-9f4c-4fe8-b1d1-0f52b07fd279</onsuccess>
            </stage>");
            #endregion
            System.Diagnostics.Debugger.Break();
        }

        public static void CodeCompilerTest()
        {

            string err = string.Empty;

            // Parses the source as C# 7, so newer syntax in the test code would be reported
            // through err.
            var compilerBox = Compiler.CreateCSharpCompiler(false, CSharpParseOptions.Default.WithLanguageVersion(LanguageVersion.CSharp7));
            // Each step appends its messages to err, so after the run err holds reference, DLL and
            // in-memory errors together.
            compilerBox.AddDefaultReferences(e => err += e);

            compilerBox.CompileToDll(@"
using System;

namespace _TestCodeCompilerNS_
{
    public class _TestCodeCompilerClass_
    { 
        public string test1(int id) => $""hi {id}"";
    }
}", @"C:\VS\rpa\objectsLib\Utility.dll", e => err += e);

            // Passing null as the second argument compiles in memory; assembly is null when
            // compilation fails.
            var assembly = compilerBox.CompileToAssembly(@"
using System;

namespace _TestCodeCompilerNS_
{
    public class _TestCodeCompilerClass_
    { 
        public string test1(int id) => $""hi {id}"";
    }
}", null, e => err += e);


            // The full name must match the namespace and class in the compiled source above.
            dynamic obj = assembly?.CreateInstance("_TestCodeCompilerNS_._TestCodeCompilerClass_");
            // Bound at run time to the compiled test1, so res is "hi 123".
            dynamic res = obj.test1(123);

            System.Diagnostics.Debugger.Break();
        }
    }
}
