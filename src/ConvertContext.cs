/*
 * Holds the shared state of one Blue Prism to Sherpa conversion and builds its list of Sherpa
 * variables. The constructor stores the palette, settings, log delegate, cancellation, progress,
 * statistics and object library. It also creates C# and Visual Basic compilers unless only
 * statistics are wanted, and loads the convert policy. AddBluePrismVarible turns each Blue Prism
 * variable into a Sherpa name that is unique within its process and page scope, then appends it to
 * the list exposed by SherpaVaribles. The AddMessageToLogWithHead overloads all pass through the
 * AddMessageToLog delegate, each building the page label and message head from a stage, page,
 * subsheet or process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;

using Helpers;

using SherpaCore;
using SherpaCore.Models;
using BluePrismCnv.Business.BluePrism;
using BluePrismCnv.Business.BluePrism.Models;

using CodeCompiler;

using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace BluePrismCnv.Business
{
    #region record

    /// <summary>
    /// One converted variable: BpName keeps the Blue Prism name and Name the Sherpa identifier
    /// after prefixing and suffixing, while Process together with SubsheetId gives the scope used
    /// by the duplicate check.
    /// </summary>
    internal record Varible(string BpName, string Name, bool IsGlobal,
        ParamDirectionEm Direction, XProcess Process, Guid SubsheetId, TypeInfoBp Type, object Value,
        bool IsSingleRowCollection, IEnumerable<XCollectionField> Fields);

    /// <summary>
    /// Fixed settings of the converted code, such as the line break between script lines.
    /// </summary>
    internal record ConvertConfig(string NewLineChar);

    #endregion

    /// <summary>
    /// One instance is passed through a conversion, and its variable list only grows, with each
    /// AddBluePrismVarible call that does not hit an exact duplicate.
    /// </summary>
    public class ConvertContext
    {
        #region Var

        /// <summary>
        /// Matches a name ending in an underscore and digits and captures the digits, so 'Count_2'
        /// gives 2; used to find the highest numeric suffix already taken.
        /// </summary>
        private static readonly Regex varNumRegex =
            new Regex(@".+_(?<varNum>\d+)$", RegexOptions.Compiled);

        private const string varNumGroup = "varNum";

        /// <summary>
        /// Every variable added so far, across all processes and pages; AddBluePrismVarible
        /// searches it for name clashes before appending.
        /// </summary>
        private readonly IList<Varible> _SherpaVaribles;

        /// <summary>
        /// Gets the list of variables of the final Sherpa project
        /// </summary>
        internal IEnumerable<Varible> SherpaVaribles
            => _SherpaVaribles;

        #endregion

        internal ConvertContext(in BlocksPalette blocksPalette, in ConvertSettings settings,
            in Action<MsgLevelEm, string, string, StageEm> addMessageToLog, in ICancellationCheck cancellation,
            in Sherpa.IProgessCallback progessCallback, in Sherpa.IConvertStatistics statistics,
            in string sherpaProjectFolder,
            in ObjectsLib objectsLib, in IReadOnlyDictionary<string, string> pageDuplicatesMapDic,
            in bool isCreateForStatisticsOnly = false)
        {
            this._SherpaVaribles = new List<Varible>();
            this.CsCompiler = null;
            this.VbCompiler = null;
            this.ConvertPolicy = null;

            this.BlocksPalette = blocksPalette;
            this.ConvertSettings = settings;
            this.AddMessageToLog = addMessageToLog;
            this.Cancellation = cancellation;
            this.ProgessCallback = progessCallback;
            this.Statistics = statistics;
            this.SherpaProjectFolder = sherpaProjectFolder;
            this.ObjectsLib = objectsLib;
            this.PageDuplicatesMapDic = pageDuplicatesMapDic;

            // A context made only for statistics skips both compilers, so CsCompiler and
            // VbCompiler stay null in that case.
            if (!isCreateForStatisticsOnly)
            {
                this.CsCompiler = Compiler
                    .CreateCSharpCompiler(isPrintOutputCompilationToFile: false,
                        Microsoft.CodeAnalysis.CSharp.CSharpParseOptions.Default
                            .WithLanguageVersion(Microsoft.CodeAnalysis.CSharp.LanguageVersion.CSharp7));
                // The external DLL folder goes first in the reference search, ahead of the default
                // references added next.
                this.CsCompiler.InsertReferencesFolderAsFirst(settings.ExternalDllsFolder);
                this.CsCompiler.AddDefaultReferences();

                this.VbCompiler = Compiler
                    .CreateVisualBasicCompiler(isPrintOutputCompilationToFile: false,
                        Microsoft.CodeAnalysis.VisualBasic.VisualBasicParseOptions.Default
                            .WithLanguageVersion(Microsoft.CodeAnalysis.VisualBasic.LanguageVersion.VisualBasic15));
                this.VbCompiler.InsertReferencesFolderAsFirst(settings.ExternalDllsFolder);
                this.VbCompiler.AddDefaultReferences();
            }

            // If the policy fails to load, the error is logged and ConvertPolicy.Empty is used so
            // the property is not left null. The conversion is then cancelled, and Check is
            // called.
            try
            {
                this.ConvertPolicy = ConvertPolicy.LoadFromFile(settings.ConvertPoliticsFilePaths, blocksPalette);
            }
            catch (Exception e)
            {
                addMessageToLog(MsgLevelEm.Error, "", $"Error in convert politics: {e.Message}", StageEm.Unknow);
                this.ConvertPolicy = ConvertPolicy.Empty;
                ((ICancel)cancellation).Cancel();
                cancellation.Check();
            }
        }

        /// <summary>
        /// Adds a variable to the list of variables of the final Sherpa project
        /// </summary>
        /// <param name="bpVarName">Blue Prism varible name</param>
        /// <returns></returns>
        internal Varible AddBluePrismVarible(in string bpVarName, in bool isGlobal, in TypeInfoBp typeInfo, in object value,
            in ParamDirectionEm direction,
            XSubsheet xSubsheet,
            in IEnumerable<XCollectionField> xFields = null, in bool isSingleRowCollection = false)
        {
            // Password and binary variables only warn when they have an initial value; that value
            // is still passed to the type conversion below.
            switch (typeInfo.DataType)
            {
                case DataTypeEm.password:
                case DataTypeEm.binary:
                    if (value != null)
                        AddMessageToLogWithHead(MsgLevelEm.Warning, xSubsheet,
                            $"Initial value of the '{bpVarName}' BluePrism {typeInfo.DataType}-varible is not null ({value}).", StageEm.Convert);
                    break;
            }
            var (initValue, resultMessage) = typeInfo.ChangeInitVarValueType(in value);

            if (!string.IsNullOrWhiteSpace(resultMessage))
                AddMessageToLogWithHead(MsgLevelEm.Warning, xSubsheet, resultMessage + $" for the '{bpVarName}' BluePrism varible.", StageEm.Convert);

            var sherpaVarName = StringExtentions.ToIdentifier(bpVarName);

            // Globals of a Blue Prism object get the object's class identifier as a prefix, so
            // 'Total' in an object whose ClassIdentifier is 'Acc' becomes 'Acc_Total'.
            if (isGlobal && xSubsheet.Process.Object is not null)
            {
                sherpaVarName = $"{xSubsheet.Process.ClassIdentifier}_" + sherpaVarName;
            }

            // Candidates are names in the same process that start with the new name, ignoring
            // case, and are either global or on the same page; this set feeds both the duplicate
            // test and the suffix count.
            var vars = _SherpaVaribles
                .Where(v => v.Name.StartsWith(sherpaVarName, StringComparison.OrdinalIgnoreCase) && v.Process == xSubsheet.Process && (v.IsGlobal || v.SubsheetId == xSubsheet.SubsheetId))
                .ToList();

            var duplicateVariable = vars
                .FirstOrDefault(v => string.Compare(v.Name, sherpaVarName, ignoreCase: true) == 0);

            // A name that matches only when case is ignored gets the next numeric suffix. With
            // 'Count' and 'count_1' present, a new 'COUNT' finds taken = {1} and becomes
            // 'COUNT_2'; with only 'Count' present, it becomes 'COUNT_1'.
            if (duplicateVariable != null)
            {
                if (string.Compare(duplicateVariable.Name, sherpaVarName, ignoreCase: false) != 0)
                {
                    var taken = vars
                        .Select(v => varNumRegex.Match(v.Name))
                        .Where(m => m.Success)
                        .Select(m => int.Parse(m.Groups[varNumGroup].Value));

                    var lastNum = taken.Count() > 0 ? taken.Max() : 0;
                    sherpaVarName = $"{sherpaVarName}_{lastNum + 1}";
                    AddMessageToLogWithHead(MsgLevelEm.Information, xSubsheet,
                        $"dublicate varible name: '{bpVarName}' due to case reason. The '{sherpaVarName}' sherpa varible was created.", StageEm.Convert);
                }
                else
                {
                    // An exact match is reported as an error and the existing variable is
                    // returned, so nothing is added to the list.
                    AddMessageToLogWithHead(MsgLevelEm.Error, xSubsheet, $"dublicate varible name: '{bpVarName}'.", StageEm.Convert);
                    return duplicateVariable;
                }
            }

            // A string variable with a null or empty value gets WrapWithQuotes applied to an empty
            // string, so it carries a quoted initial value instead of null.
            if (typeInfo.Type == typeof(string) && (initValue == null || initValue.ToString() == ""))
            {
                initValue = "".WrapWithQuotes();
            }

            // A collection with no value gets an empty DataTable named after the final Sherpa
            // variable name.
            if (typeInfo.Type == typeof(DataTable) && initValue == null)
            {
                initValue = new DataTable() { TableName = sherpaVarName };
            }

            // Missing collection fields become an empty list, so Fields is never null.
            var result = new Varible(bpVarName, sherpaVarName, isGlobal, direction, xSubsheet.Process, xSubsheet.SubsheetId, typeInfo, initValue, isSingleRowCollection, xFields ?? new List<XCollectionField>());

            _SherpaVaribles.Add(result);

            return result;
        }

        #region Internal Var

        /// <summary>
        /// Gets Load the palette of blocks from the Siherpa project
        /// </summary>
        internal BlocksPalette BlocksPalette { get; }

        /// <summary>
        /// Gets the base settings for converting
        /// </summary>
        internal ConvertSettings ConvertSettings { get; }

        /// <summary>
        /// Gets the delegate responsible for adding messages to the log
        /// </summary>
        internal Action<MsgLevelEm, string, string, StageEm> AddMessageToLog { get; }

        /// <summary>
        /// Gets the delegate responsible for declining the convert operation
        /// </summary>
        internal ICancellationCheck Cancellation { get; }

        /// <summary>
        /// Gets the progress callback interface
        /// </summary>
        internal Sherpa.IProgessCallback ProgessCallback { get; }

        /// <summary>
        /// Gets the statistics of the converting
        /// </summary>
        internal Sherpa.IConvertStatistics Statistics { get; }

        /// <summary>
        /// Gets the path to the Sherpa project folder if it exists
        /// </summary>
        internal string SherpaProjectFolder { get; }

        /// <summary>
        /// Gets the lib of Blue Prism objects
        /// </summary>
        internal ObjectsLib ObjectsLib { get; }

        /// <summary>
        /// C# compiler set to language version 7; null for a statistics-only context.
        /// </summary>
        internal Compiler CsCompiler { get; }

        /// <summary>
        /// Visual Basic counterpart of CsCompiler, using language version 15 and the same reference
        /// setup.
        /// </summary>
        internal Compiler VbCompiler { get; }

        internal IReadOnlyDictionary<string, string> PageDuplicatesMapDic { get; }

        /// <summary>
        /// Loaded from the settings' policy files, or ConvertPolicy.Empty when loading failed.
        /// </summary>
        internal ConvertPolicy ConvertPolicy { get; }

        /// <summary>
        /// Uses the line break of the machine the conversion runs on.
        /// </summary>
        internal ConvertConfig Config { get; } = new(Environment.NewLine);
        #endregion

        #region AddMessageToLogWithHead
        /// <summary>
        /// Uses the stage's page name as the label and puts the stage type, plus its name in
        /// parentheses when that name is not blank, before the message.
        /// </summary>
        internal void AddMessageToLogWithHead(in MsgLevelEm level, in XStage xStage, in string message, in StageEm stage = StageEm.ConvertRule)
            => AddMessageToLog(level, xStage.Subsheet.FullPageName, $"'{xStage.Type}' stage{(String.IsNullOrWhiteSpace(xStage.Name) ? "" : $" ({xStage.Name})")}': {message}", stage);

        internal void AddMessageToLogWithHead(in MsgLevelEm level, in string fullPageName, in string message, in StageEm stage)
            => AddMessageToLog.Invoke(level, fullPageName, message, stage);

        internal void AddMessageToLogWithHead(in MsgLevelEm level, in XSubsheet xSubsheet, in string message, in StageEm stage = StageEm.ConvertRule)
            => AddMessageToLogWithHead(in level, xSubsheet.FullPageName, in message, in stage);

        /// <summary>
        /// A process has no page, so the label is 'Process: ' followed by the process name.
        /// </summary>
        internal void AddMessageToLogWithHead(in MsgLevelEm level, in XProcess xProcess, in string message, in StageEm stage)
            => AddMessageToLogWithHead(in level, "Process: " + xProcess.Name, in message, in stage);
        #endregion
    }
}
