/*
 * Reads an apptypeinfo XML element into an immutable record. The id child becomes an IdEm value,
 * and each parameter under an optional parameters child becomes an XAppParameter. The base record
 * receives the same element first, and the id and parameters are then read from its children in
 * that order. The nested IdEm enum lists the id texts that are accepted.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Xml.Linq;

using Helpers;

using static Helpers.StringExtentions;
using static Helpers.XmlHelper;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XAppTypeInfo : XBase {

    [SuppressMessage("Style", "IDE0290", Justification = "<Pending>")]
    public XAppTypeInfo(XElement xElement) : base(in xElement) {
        Should.True(() => xElement.Name.LocalName == "apptypeinfo");
        // Enum.Parse is case-sensitive and throws when the text names no IdEm member, so
        // "Win32Launch" parses but "win32launch" does not.
        Id = Enum.Parse<IdEm>(xElement.GetChild("id").InnerXml());

        XElement? parameters = xElement.GetChild("parameters");
        // A missing parameters element gives an empty list instead of null, so callers can
        // enumerate Parameters without a null check. Parameter order follows document order.
        Parameters = parameters == null ? [] : parameters.GetChildren("parameter").Select(x => new XAppParameter(x)).ToList();
    }

    /// <summary>
    /// Id= {Win32, Win32Launch, Win32Attach, Java, ...} 
    /// </summary>
    public IdEm Id { get; }

    /// <summary>
    /// Parameters= Win32OpenParams, Win32AttachExternalParm, JavaAttachExternalParm, JavaLaunchExternalParams, ... 
    /// the root node is named (parameters)
    /// {parameter} node 2 sub nodes {name, value}
    /// Only one {id} Parameters
    /// </summary>
    public IEnumerable<XAppParameter> Parameters { get; }

    ///* ---------------------------------------------------------------------- * \
    #region XAppTypeInfo.IdEm
    ///* ---------------------------------------------------------------------- * \

    public enum IdEm {
        /// <summary>
        /// Member names must match the id text exactly, because the constructor parses them
        /// case-sensitively.
        /// </summary>
        Win32,
        Win32Launch,
        Win32Attach,
        Java,
        JavaAttach,
        JavaLaunch,
        HTML,
        HTMLAttach,
        HTMLLaunch,
        Browser,
        BrowserAttach,
        BrowserLaunch,
        Citrix,
        CitrixLaunch,
        CitrixAttach,
        CitrixJavaLaunch,
        CitrixJavaAttach,
        CitrixBrowserLaunch,
        CitrixBrowserAttach,
        CitrixHTML,
        CitrixHTMLAttach,
        CitrixHTMLLaunch,
        MainframeIBM,
        MainframeIAC
    }

    #endregion
}
