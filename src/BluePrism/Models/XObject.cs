/*
 * Builds the xml-backed model of a business object and links it to an LObjectInfo entry in an
 * ObjectsLib, adding an entry when no object with that name is listed yet. Create reads an
 * "object" element and builds its single XProcess only after the XObject exists, because
 * XProcess.Create takes the object. It then passes that process back to the library entry through
 * the LObjectInfo friend interface. CreateVboObject builds the element itself and assigns no
 * process. GetAllUsedObjectsNames follows process references from object to object to collect
 * transitive dependencies.
 */
using Helpers;

using System.Xml.Linq;

namespace BluePrismCnv.Business.BluePrism.Models
{
    /// <summary>
    /// X stands as "xml-backed". Mirror for <see cref="LObject"/> business model.
    /// </summary>
    public record XObject : XBase, LObjectInfo.IFriendForXObject
    {
        #region IFriends

        /// <summary>
        /// Exposes the private Process setter through a protected static member, so only code that
        /// the interface's protected access admits can assign a process from outside the record.
        /// </summary>
        public interface IFriendForConvertor
        {
            protected static void setProcess(in XObject xObject, in XProcess xProcess)
                => xObject.Process = xProcess;
        }

        #endregion IFriends


        #region Fields

        private readonly LObjectInfo libInfo;
        private readonly Guid id;

        #endregion Fields


        #region .ctors

        private static XElement createObjectXElement(in Guid id, in string objName)
            => new XElement("object", new XAttribute("id", id), new XAttribute("name", objName ?? ""));

        public static XObject Create(in XElement xElement, in ObjectsLib objectsLib, in ConvertContext context,
            in bool isCreateForStatisticsOnly = false)
        {
            Should.True(xElement.Name.LocalName == "object");
            IEnumerable<XElement> xProcesses = xElement.GetChildren("process");
            Should.True(() => xProcesses.Count() == 1);
            // The sanitized name is used both for the library lookup and for the new folder path,
            // so an existing entry matches only if it holds the sanitized form.
            string objName = xElement.GetAttribute("name", false)!.MakeValidFilename();
            //Create and get
            LObjectInfo objectInfo = objectsLib.Objects.FirstOrDefault(o => o.Name == objName) ??
                                     objectsLib.AddObject(System.IO.Path.Combine(objectsLib.LibraryFolder, objName), true, false);

            XObject xObject = new(objectInfo, xElement);
            // The XObject must exist before this call because XProcess.Create receives it.
            xObject.Process = XProcess.Create(xProcesses.First(), xObject, context, isCreateForStatisticsOnly);

            //Inform
            LObjectInfo.IFriendForXObject.used(objectInfo);
            // This runs after Process is assigned, so the library entry receives the built process
            // rather than null.
            LObjectInfo.IFriendForXObject.setProcess(objectInfo, xObject.Process);

            return xObject;
        }


        /// <summary>
        /// VBO variant: the library entry goes under VboFolder and the name is used as given,
        /// without MakeValidFilename. Unlike Create, it does not call used, and Process stays
        /// unassigned here.
        /// </summary>
        public static XObject CreateVboObject(in ObjectsLib objectsLib, string objName,
            in bool isCreateForStatisticsOnly = false)
        {
            LObjectInfo objectInfo = objectsLib.Objects.FirstOrDefault(o => o.Name == objName) ??
                                     objectsLib.AddObject(System.IO.Path.Combine(objectsLib.VboFolder, objName), true, true);

            // Builds the element with the id and name attributes that the private constructor
            // reads back.
            XElement xElement = createObjectXElement(Guid.Empty, objName);
            XObject xObject = new(objectInfo, xElement);

            //Inform
            LObjectInfo.IFriendForXObject.setProcess(objectInfo, xObject.Process);

            return xObject;
        }

        private XObject(LObjectInfo objectInfo, XElement xElement) : base(xElement)
        {
            libInfo = objectInfo;
            // Guid.Parse throws FormatException if the id attribute is not a valid Guid.
            id = Guid.Parse(xElement.GetAttribute("id", false)!);
        }

        #endregion .ctors


        #region Properties

        private XProcess? process = null;
        public LObjectInfo LibInfo => libInfo;
        public Guid Id => id;
        public string Name => LibInfo.Name;
        /// <summary>
        /// The getter returns null until Create or IFriendForConvertor.setProcess assigns a value.
        /// </summary>
        public XProcess Process { get => process!; private set => process = value; }

        #endregion Properties


        #region Methods

        /// <summary>
        /// Returns all used objects names
        /// (must be used only from <see cref="XVbo"/>.
        /// </summary>
        /// <param name="objectsLib">Object library with updated used objects names.</param>
        /// <param name="xAllProcesses">
        /// All processes in all business objects
        /// (to be able to search in objects used in used business objects.)
        /// </param>
        /// <returns>Dependencies for this object.</returns>
        public IEnumerable<string> GetAllUsedObjectsNames(in ObjectsLib objectsLib,
            in IEnumerable<XProcess> xAllProcesses)
        {
            // Direct references of this object, kept only when the library lists an object with
            // that name.
            HashSet<string>? oNames = Process.GetUsedObjectsNamesDic().Values.SelectMany(o => o).ToHashSet();
            List<string>? objsNames = objectsLib.Objects.Where(o => oNames.Contains(o.Name)).Select(o => o.Name)
                .ToList();
            List<string> allObjectsNames = objsNames;
            // Starting at zero means an empty first list skips the loop and returns no names.
            int previousCount = 0;
            //Loop until previousCount == allObjectsNames.Count
            while (allObjectsNames.Count != previousCount)
            {
                previousCount = allObjectsNames.Count;
                // Only the names found in the previous round are expanded, matched by process
                // name. For example, with A using B and B using C: round one expands B and adds C,
                // round two expands C, finds nothing new, and stops.
                List<XProcess> xProcesses = xAllProcesses.Where(p => objsNames.Contains(p.Name)).ToList();
                oNames = xProcesses.SelectMany(p => p.GetUsedObjectsNamesDic().Values.SelectMany(o => o)).ToHashSet();
                objsNames = objectsLib.Objects.Where(o => oNames.Contains(o.Name)).Select(o => o.Name).ToList();
                // Union drops duplicates, so a cycle such as A→B→A stops once no new name is
                // added. The list can only grow up to the library size, so the loop ends.
                allObjectsNames = allObjectsNames.Union(objsNames).ToList();
            }

            return allObjectsNames;
        }

        #endregion Methods
    }
}
