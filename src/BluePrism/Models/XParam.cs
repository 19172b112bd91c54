/*
 * Reads one "input" or "output" parameter element into read-only fields and maps its direction to
 * the SherpaCore ProcessArgumentDirectionEm.
 */
using Helpers;

using SherpaCore.Models;

using System.Xml.Linq;

namespace BluePrismCnv.Business.BluePrism.Models
{
    /// <summary>
    /// X stands as "xml-backed". Mirror for <see cref="LParam"/> business model.
    /// </summary>
    public record XParam : XBase
    {
        #region Fields

        private readonly ParamDirectionEm direction;
        private readonly string name, friendlyName;
        private readonly DataTypeEm paramType;
        private readonly string narrative, stage, expression;

        #endregion Fields


        #region .ctors

        public XParam(XElement xElement) : base(xElement)
        {
            // Only these two element names are accepted, so the direction below is decided by the
            // element name alone.
            Should.True(xElement.Name.LocalName is "input" or "output");
            direction = xElement.Name.LocalName == "input" ? ParamDirectionEm.Input : ParamDirectionEm.Output;
            name = xElement.GetAttribute("name", true)!;
            friendlyName = xElement.GetAttribute("friendlyname", true)!;
            // Enum.Parse throws ArgumentException when the text matches no DataTypeEm member. The
            // match is case-sensitive.
            paramType = Enum.Parse<DataTypeEm>(xElement.GetAttribute("type", false)!);
            narrative = xElement.GetAttribute("narrative", true)!;
            stage = xElement.GetAttribute("stage", false)!;
            expression = xElement.GetAttribute("expr", true)!;
        }

        #endregion .ctors


        #region Properties

        public ParamDirectionEm Direction => direction;

        public ProcessArgumentDirectionEm SherpaDirection
        {
            get
            {
                // Input maps to In and Output maps to Out. Any other value, such as an undefined
                // enum cast, throws.
                return Direction switch
                {
                    ParamDirectionEm.Input => ProcessArgumentDirectionEm.In,
                    ParamDirectionEm.Output => ProcessArgumentDirectionEm.Out,
                    _ => throw new Exception($"Unknown param direction: {Direction}.")
                };
            }
        }

        public string Name => name;
        public string FriendlyName => friendlyName;
        public DataTypeEm ParamType => paramType;
        public string Narrative => narrative;
        public string Stage => stage;
        public string Expression => expression;

        #endregion Properties
    }
}
