/*
 * Loads a project XML file as text, escapes hexadecimal character references so that XDocument
 * reads them as literal text, and parses the result. LoadXDocument escapes references only in
 * certain places. These are the start of an attribute value and the text of elements that have no
 * child tags. It then swaps any remaining "&#x0;" for the placeholder "[[0x00]]" and logs a
 * warning. PreLoadXDocument escapes every hex reference in the whole text. Both methods first
 * assert that the file exists.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using SherpaCore.Models;
using static Helpers.Should;

namespace BluePrismCnv.Business.BluePrism;

internal class BluePrismXmlParser
{
    /// <summary>
    /// Вложенный/внутренний по тегу &#x0000; пригодный для замены
    /// </summary>
    private const string innerPattern = "(&#x)([0-9A-F]+;)";
    /// <summary>
    /// The $2 group keeps the digits and the semicolon, so "&amp;#x1F;" becomes "&amp;amp;#x1F;".
    /// </summary>
    private const string innerReplaceTo = "&amp;#x$2";

    // inner&#x0000;
    private static readonly Regex innerRegex = new(
        innerPattern,
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    // tag&#x0000;tag
    private static readonly Regex tagRegex = new(
        @"<([\w]+)[^>]*>(?<inner>[^<]*(&#x)[0-9A-F]+;[^<]*)<\/\1>",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    public static XDocument LoadXDocument(in string filePath, in Action<MsgLevelEm, string, string, StageEm> addMessageToLog)
    {
        True(File.Exists(filePath));

        // Only references at the very start of an attribute value are escaped here, for example
        // name="&#x1;" becomes name="&amp;#x1;".
        var xmlAsStr = File.ReadAllText(filePath)
            .Replace("=\"&#", "=\"&amp;#");

        // tagRegex matches an element whose text holds a hex reference and has no nested tags, for
        // example "<name>a&#x1F;</name>". Only the "inner" group is rewritten, so the tags stay as
        // they were.
        var match = tagRegex.Match(xmlAsStr);
        if (match.Success)
        {
            var sb = new System.Text.StringBuilder();
            var lastIndex = 0;

            while (match.Success)
            {
                var innerGroup = match.Groups["inner"];
                var originalInnerText = innerGroup.Value;
                var replacedText = innerRegex.Replace(originalInnerText, innerReplaceTo);

                // Copies, unchanged, the text between the end of the previous inner group and the
                // start of this one.
                sb.Append(xmlAsStr, lastIndex, innerGroup.Index - lastIndex);
                sb.Append(replacedText);

                // The next copy starts right after the rewritten text, so the original inner text
                // is never appended.
                lastIndex = innerGroup.Index + innerGroup.Length;
                match = match.NextMatch();
            }

            // Appends the text that follows the last match.
            sb.Append(xmlAsStr, lastIndex, xmlAsStr.Length - lastIndex);
            xmlAsStr = sb.ToString();
        }

        // Only references that the earlier steps left unescaped can still match here. An escaped
        // one reads "&amp;#x0;" and does not contain this substring.
        if (xmlAsStr.Contains("&#x0;"))
        {
            xmlAsStr = xmlAsStr.Replace("&#x0;", "[[0x00]]");
            addMessageToLog(MsgLevelEm.Warning, "", $"The '{filePath}' project contains illegal &#x0; for XML, which was replaced on the {"[[0x00]]"}. Then the {"[[0x00]]"} at reading xml-attribles and inner-xml will be replaced back on 0-code char, but if you will see the {"[[0x00]]"} somewhere, then replace this manually.", StageEm.Transform);
        }

        return XDocument.Load(new StringReader(xmlAsStr));
    }

    /// <summary>
    /// Predetermine the processes and subsheets for the dictionary.<br/>
    /// The XML document will be reloaded later in the main update.
    /// </summary>
    public static XDocument PreLoadXDocument(in string filePath)
    {
        True(File.Exists(filePath));

        var xmlAsStr = File.ReadAllText(filePath)
            .Replace("=\"&#", "=\"&amp;#");

        // References already turned into "&amp;#x..." are not matched again, because "&#x" no
        // longer appears together in them.
        xmlAsStr = innerRegex.Replace(xmlAsStr, innerReplaceTo);

        return XDocument.Load(new StringReader(xmlAsStr));
    }
}
