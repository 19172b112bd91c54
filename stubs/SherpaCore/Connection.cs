// Stand-in for the outside SherpaCore library: a link from an output connector of one block to
// an input connector of another.
using System.Xml.Linq;

namespace SherpaCore.Models
{
    public class Connection
    {
        internal Connection(Guid sourceID, string sourceConnectorName, Guid sinkID, string sinkConnectorName)
        {
            SourceID = sourceID;
            SourceConnectorName = sourceConnectorName;
            SinkID = sinkID;
            SinkConnectorName = sinkConnectorName;
        }

        public Guid SourceID { get; }
        public Guid SinkID { get; }
        public string SourceConnectorName { get; }
        public string SinkConnectorName { get; }

        public string ToXml()
            => new XElement("Connection",
                new XAttribute(nameof(SourceID), SourceID),
                new XAttribute(nameof(SinkID), SinkID),
                new XAttribute(nameof(SourceConnectorName), SourceConnectorName),
                new XAttribute(nameof(SinkConnectorName), SinkConnectorName)).ToString(SaveOptions.DisableFormatting);
    }
}
