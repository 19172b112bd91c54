/*
 * Exposes string-to-integer dictionaries named for total, converted, unconverted and
 * half-converted activities, with Add overloads that record a stage or step along with its convert
 * status. GetLogPath is a static helper that places the log file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection.Metadata;
using System.Diagnostics.CodeAnalysis;

using Newtonsoft.Json.Linq;

using Helpers;

using SherpaCore;
using SherpaCore.Models;

using BluePrismCnv.Business.Sherpa;
using BluePrismCnv.Business.BluePrism;
using BluePrismCnv.Business.BluePrism.Models;


namespace BluePrismCnv.Business.Sherpa
{
    public interface IConvertStatistics
    {
        public IReadOnlyDictionary<string, int> TotalActivitiesDic { get; }

        public IReadOnlyDictionary<string, int> ConvertedActivitiesDic { get; }

        public IReadOnlyDictionary<string, int> UnconvertedActivitiesDic { get; }

        public IReadOnlyDictionary<string, int> HalfConvertedActivitiesDic { get; }

        public void Add(in XStage xStage, in ConvertStatusEm status);

        public void Add(in XStep xStep, in ConvertStatusEm status);

        /// <summary>
        /// Names the file after the current local time to the minute, with an underscore between
        /// hour and minute. Two calls within the same minute give the same path.
        /// </summary>
        public static string GetLogPath(in string destinationFolder)
        {
            var date = DateTime.Now.ToString("yyyy-MM-dd HH_mm");
            return Path.Combine(destinationFolder, "MigrationLog (" + date + ").txt");
        }
    }
}
