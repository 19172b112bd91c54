using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// An environment variable of a release; Id is its name.
/// </summary>
public record XEnvironmentVariable(string Id, string Value);

/// <summary>
/// The contents of an export: the chosen process, the objects and the environment variables of a
/// release. A single-process export holds the process only. A class, so that processes compare
/// and print it by reference.
/// </summary>
public class XContents : XProcess.IFriendForXContents
{
    private XContents(XProcess mainProcess, IEnumerable<XObject> objects, IEnumerable<XEnvironmentVariable> environmentVariables)
    {
        MainProcess = mainProcess;
        Objects = objects;
        EnvironmentVariables = environmentVariables;
    }

    public XProcess MainProcess { get; }

    public IEnumerable<XObject> Objects { get; }

    public IEnumerable<XEnvironmentVariable> EnvironmentVariables { get; }

    /// <summary>
    /// Builds the named process (its name as a valid file name, as GetBluePrismProcessesNames
    /// lists it) and, for a release, every object it holds; each of their processes gets these
    /// contents.
    /// </summary>
    public static XContents Create(XDocument xDoc, string processName, ObjectsLib objectsLib, ConvertContext context, bool isCreateForStatisticsOnly)
    {
        var root = xDoc.Root!;
        Should.True(root.Name.LocalName is "process" or "release", new ArgumentException($"The root '{root.Name.LocalName}' is neither a process nor a release."));

        XElement xProcessElement;
        var objects = new List<XObject>();
        var environmentVariables = new List<XEnvironmentVariable>();
        if (root.Name.LocalName == "process")
        {
            xProcessElement = root;
        }
        else
        {
            var contents = XmlHelper.GetChild(root, "contents");
            // A release wraps each process in a process element of the same name.
            xProcessElement = contents.GetChildren("process")
                .FirstOrDefault(p => FileHelper.MakeValidFilename(p.GetAttribute("name")) == processName)
                ?.GetChildren("process").Single();
            objects.AddRange(contents.GetChildren("object").Select(o => XObject.Create(o, objectsLib, context, isCreateForStatisticsOnly)));
            // The value is read from a value attribute or from a value element.
            environmentVariables.AddRange(contents.GetChildren("environment-variable").Select(v =>
                new XEnvironmentVariable(v.GetAttribute("name"), v.GetAttribute("value") ?? v.GetChild("value")?.InnerXml(correct: true))));
        }
        Should.True(xProcessElement is not null && FileHelper.MakeValidFilename(xProcessElement.GetAttribute("name")) == processName,
            new ArgumentException($"The export holds no '{processName}' process."));

        var mainProcess = XProcess.Create(xProcessElement, null, context, isCreateForStatisticsOnly);
        var xContents = new XContents(mainProcess, objects, environmentVariables);
        foreach (var xProcess in objects.Select(o => o.Process).Append(mainProcess))
            XProcess.IFriendForXContents.setXContents(xProcess, xContents);
        return xContents;
    }
}
