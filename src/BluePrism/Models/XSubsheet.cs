using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;
/// <summary>
/// Represents a SubPage.
/// </summary>
public record XSubsheet : XBase
{
    /// <summary>
    /// For objects only, the Initialise and Clean Up pages get the process name as a prefix. For
    /// example, "Orders" with "Initialise" becomes "Orders - Initialise". Any other name, and every
    /// name in a non-object process, is returned unchanged.
    /// </summary>
    public static string GetSpecialSubsheetName(in string name, in XProcess xProcess)
    {
        if (xProcess.Object is not null && name is "Initialise" or "Clean Up")
        {
            return $"{xProcess.Name} - {name}";
        }

        return name;
    }

    /// <summary>
    /// Matches the " - Initialise" suffix produced by GetSpecialSubsheetName, followed by
    /// ".process".
    /// </summary>
    public static bool IsInitialiseFileName(in string fileName)
    {
        return fileName.EndsWith("- Initialise.process");
    }

    public static bool IsCleanUpFileName(in string fileName)
    {
        return fileName.EndsWith("- Clean Up.process");
    }

    public static XSubsheet Create(in XElement xElement, in XProcess xProcess, in ConvertContext? context = null)
    {
        const string subsheetid = nameof(subsheetid);
        const string type = nameof(type);
        const string published = nameof(published);

        Should.True(xElement.Name.LocalName == "subsheet");

        var name = FileHelper.MakeValidFilename(xElement.GetChild("name").InnerXml(correct: true));
        // After this step, name always holds the special name. It becomes OriginName, and mappedName
        // can still be replaced by a duplicates-map entry below.
        var mappedName = GetSpecialSubsheetName(name, xProcess);
        if (name != mappedName)
        {
            name = mappedName;
        }

        // The key is built from the prefixed name, the same value DuplicatesMapKey later builds
        // from OriginName. Both must stay in step.
        var key = DuplicatesMappingCreator.GetPageKey(xProcess.Name, name);
        if (context is not null && context.PageDuplicatesMapDic.ContainsKey(key))
        {
            mappedName = context.PageDuplicatesMapDic[key];
        }
        // The subsheetid, type and published attributes are required. The Parse calls throw if any
        // of them is missing or malformed.
        return new XSubsheet(xElement, xProcess, name, mappedName,
                             Guid.Parse(xElement.GetAttribute(subsheetid)),
                             Enum.Parse<SubsheetTypeEm>(xElement.GetAttribute(type)),
                             bool.Parse(xElement.GetAttribute(published)));
    }

    public static XSubsheet CreateMain(in XProcess xProcess, in string? name = null)
    {
        // Non-object processes get MainId, so IsMain is true for them. Objects get a fresh id, so
        // their main page is not IsMain and is named "<process> - Initialise".
        var xElement = XElement.Parse($"""
                <subsheet subsheetid="{(xProcess.Object is null? MainId: Helpers.MyGuid.NewGuid())}" type="{SubsheetTypeEm.MainPage}" published="True">
                    <name>{System.Web.HttpUtility.HtmlEncode(name ?? (xProcess.Object is not null? GetSpecialSubsheetName("Initialise",xProcess): "MainPage"))}</name>
                </subsheet>
                """);

        // No context is passed, so no duplicate renaming is applied to the main page.
        return Create(xElement, xProcess);
    }

    /// <summary>
    /// Default guid to indicate a main subpage.
    /// </summary>
    public static readonly Guid MainId = Guid.Empty;

    private XSubsheet(XElement xElement, XProcess xProcess, string originName, string name, Guid subsheetId, SubsheetTypeEm type, bool isPublished) : base(in xElement)
    {
        Process = xProcess;

        OriginName = originName;
        Name = name;
        SubsheetId = subsheetId;
        Type = type;
        IsPublished = isPublished;
    }

    /// <summary>
    /// Gets the Process.
    /// </summary>
    public XProcess Process { get; }

    /// <summary>
    /// Gets the OriginName.
    /// </summary>
    public string OriginName { get; }

    /// <summary>
    /// Gets the Name.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Gets the SubsheetId.
    /// </summary>
    public Guid SubsheetId { get; }

    /// <summary>
    /// Gets the Type.
    /// </summary>
    public SubsheetTypeEm Type { get; }

    /// <summary>
    /// Gets the IsPublished.
    /// </summary>
    public bool IsPublished { get; }

    /// <summary>
    /// Gets the Stages.
    /// </summary>
    public IEnumerable<XStage> Stages => Process.StagesDic[SubsheetId];

    /// <summary>
    /// The Main SubPage of the Process.
    /// </summary>
    public bool IsMain => SubsheetId == MainId;
    /// <summary>
    /// Process main pages are always called "Main". Object pages keep their own Name.
    /// </summary>
    public string PageName => this.Process.Object is null
        ? IsMain ? "Main" : Name
        : Name;
    /// <summary>
    /// For example, page "Get" of object "Orders" gives "Orders::Get". Pages of non-object
    /// processes have no prefix.
    /// </summary>
    public string FullPageName => (this.Process.Object is null ? "" : $"{this.Process.Object.Name}::") + this.PageName;
    public string RelativeFolder => this.Process.Object is null
        ? this.IsMain ? string.Empty : "pages"
        : this.Process.Object.Name;

    public string DuplicatesMapKey
    {
        get
        {
            return DuplicatesMappingCreator.GetPageKey(Process.Name, this.OriginName);
        }
    }
    /// <summary>
    /// Returns the absolute folder path of the subpage inside the sherpaProjectFolder.
    /// </summary>
    public string GetAbsoluteFolder(in string sherpaProjectFolder)
    {
        // The layout matches RelativeFolder: the process main page goes in the project root, other
        // process pages go under "pages", and object pages go in the process save folder.
        return this.Process.Object is null
        ? this.IsMain ? sherpaProjectFolder : Path.Combine(sherpaProjectFolder, "pages")
        : this.Process.GetSaveFolder(in sherpaProjectFolder);
    }
}
