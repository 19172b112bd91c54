/*
 * Holds one page's designer items, connections and diagram properties, and renders them as an XML
 * document. CreateFrom builds a page from convert results and the context's variables for one
 * subsheet. Connections whose source or sink is not an item of the page are removed with an error.
 * Outside this class, the mutable lists are reached only through FriendToLinker's protected
 * accessors, and ConnectionsList checks each connection added through it.
 */
using BluePrismCnv.Business.ConvertRules;
using Helpers;
using SherpaCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BluePrismCnv.Business.Sherpa
{
    public class SherpaPage : IXmlable
    {
        /// <summary>
        /// Read-only views. Edits go through CreateFrom or FriendToLinker.
        /// </summary>
        internal IEnumerable<DesignerItem> DesignerItems => _DesignerItems;
        internal IEnumerable<Connection> Connections => _Connections;
        internal IEnumerable<DiagramProperty> Properties => _Properties;

        private readonly List<DesignerItem> _DesignerItems = new List<DesignerItem>();
        private readonly ConnectionsList _Connections = new ConnectionsList();
        private readonly IList<DiagramProperty> _Properties = new List<DiagramProperty>();

        internal string ProcessName { get; }
        internal bool IsMain { get; }

        private SherpaPage(in string processName, in bool isMain)
        {
            ProcessName = processName;
            IsMain = isMain;
        }

        /// <summary>
        /// Items are added in the order of convertResults. Only variables whose SubsheetId matches
        /// become properties. A property that fails to be created is logged as critical and
        /// skipped, and the other properties are still added.
        /// </summary>
        internal static SherpaPage CreateFrom(in Guid subsheetId, in IEnumerable<RuleConvertResult> convertResults, in ConvertContext contex, in string processName, in bool isMain = false)
        {
            var sheet = new SherpaPage(in processName, in isMain);

            foreach (var convertResult in convertResults)
            {
                sheet._DesignerItems.Add(convertResult.HeadItem);
            }
            // Local copy, because the in parameter subsheetId cannot be captured by the lambda.
            var subsheetId_ = subsheetId;
            foreach (var v in contex.SherpaVaribles.Where(v => v.SubsheetId == subsheetId_))
            {
                contex.Cancellation.Check();
                // The write delay for each property is taken from the convert policy.
                try { sheet._Properties.Add(DiagramProperty.Create(v.Name, v.Value, v.Type, v.IsGlobal, v.Direction, writeDelay: contex.ConvertPolicy.WaitForExitDTSerializerMillisecsValue)); }
                catch (Exception ex)
                {
                    contex.AddMessageToLogWithHead(MsgLevelEm.Critical, processName, ex.Message, StageEm.Binding);
                }
            }
            // Invalid connections are collected first and removed after the loop, because removing
            // from a List while enumerating it throws.
            var invalidConnections = new HashSet<Connection>();
            foreach (var c in sheet.Connections)
            {
                contex.Cancellation.Check();
                var sourceItem = sheet.DesignerItems.FirstOrDefault(i => i.ID == c.SourceID);
                var sinkItem = sheet.DesignerItems.FirstOrDefault(i => i.ID == c.SinkID);
                if (sourceItem == null || sinkItem == null)
                {
                    invalidConnections.Add(c);
                    contex.AddMessageToLog(MsgLevelEm.Error, $"Process:{sheet.ProcessName}", $"Removed invalid connection {c.SourceConnectorName}(\"{c.SourceID}\"-{(sourceItem == null ? "absent item!!!" : sourceItem.Content.InternalName)}) --> {c.SinkConnectorName}(\"{c.SinkID}\"-{(sinkItem == null ? "absent item!!!" : sinkItem.Content.InternalName)})"
                                           , StageEm.Linking
                                           );
                }
            }
            foreach (var connection in invalidConnections)
                sheet._Connections.Remove(connection);

            return sheet;
        }

        /// <summary>
        /// Writes Root with DesignerItems, Connections and Properties, in that order, after an XML
        /// declaration. Empty Connections and Properties are written as self-closing tags, while
        /// DesignerItems always gets an open and close tag.
        /// </summary>
        public string ToXml(TagRenderMode renderMode = TagRenderMode.Normal)
        {
            var root = new TagBuilder("DesignerItems");
            foreach (var designerItem in DesignerItems)
            {
                root.InnerHtml += designerItem.ToXml();
            }
            var ret = new TagBuilder("Root") { InnerHtml = root.ToString(TagRenderMode.Normal) };
            var connections = new TagBuilder("Connections");
            foreach (var connection in Connections)
            {
                connections.InnerHtml += connection.ToXml();
            }
            ret.InnerHtml += connections.ToString(Connections.Count() > 0 ? TagRenderMode.Normal : TagRenderMode.SelfClosing);
            var properties = new TagBuilder("Properties");
            foreach (var property in _Properties)
            {
                // Each property is written as a self-closing element.
                properties.InnerHtml += property.ToXml(TagRenderMode.SelfClosing);
            }
            ret.InnerHtml += properties.ToString(_Properties.Count > 0 ? TagRenderMode.Normal : TagRenderMode.SelfClosing);
            return $"<?xml version=\"1.0\" encoding=\"utf-8\"?>{Environment.NewLine}{XmlHelper.XmlIdent(ret.ToString(renderMode))}";
        }

        /// <summary>
        /// The accessors are protected static, so only derived classes can reach the page's mutable
        /// lists.
        /// </summary>
        public class FriendToLinker
        {
            protected static ConnectionsList get_Connections(in SherpaPage page) => page._Connections;
            protected static IList<DesignerItem> get_DesignerItems(in SherpaPage page) => page._DesignerItems;
        }
        public class ConnectionsList : List<Connection>
        {
            /// <summary>
            /// Hides List.Add rather than overriding it, so these checks run only when Add is
            /// called through a ConnectionsList reference.
            /// </summary>
            internal new void Add(Connection c)
            {
                // Both guards key on source ID and source connector name, and the second covers
                // every case the first does. So a source connector may carry at most one outgoing
                // connection, whatever its sink.
                Should.False(this.Any(x => x.SourceID == c.SourceID && x.SinkID == c.SinkID && x.SourceConnectorName == c.SourceConnectorName)
                     , new ArgumentException("Dublicate connection"));
                Should.False(this.Any(x => x.SourceID == c.SourceID && x.SourceConnectorName == c.SourceConnectorName)
                     , new ArgumentException("The same Out connection can be only one"));
                base.Add(c);
            }
        }
    }
}
