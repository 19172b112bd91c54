/*
 * Lays out a page's designer items on the canvas in three passes. First every item is reset to the
 * top row: items with no incoming connection (roots) go left to right, and comment items follow
 * after a one-slot gap. Then the flow is walked recursively from the single Start result, placing
 * each Next below its block and each other exit in a new column to the right. Finally every item
 * is moved down by a fixed offset and centred in a column as wide as the widest item. The static
 * step counter is shared by all passes, so spacing depends on the order of calls.
 */
using BluePrismCnv.Business.ConvertRules;
using SherpaCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BluePrismCnv.Business.Sherpa
{
    public partial class PositionsArranger : DesignerItem.FriendToArranger, IPositionsArranger
    {
        /// <summary>
        /// Added to the widest item's width to get the centring width used in the last pass of
        /// Arrange.
        /// </summary>
        const int HorizontalStartOffset = 700;
        const int VerticalStartOffset = 700;
        const int VerticalGap = 80;
        /// <summary>
        /// Maps an item's ID to an int. Items never set read as 0, and the constructor seeds every
        /// given item with 0.
        /// </summary>
        class RelativePosition
        {
            readonly Dictionary<Guid, int> _positionsDic = new Dictionary<Guid, int>();
            public RelativePosition(IEnumerable<DesignerItem> items)
            {
                foreach (var item in items) { this[item] = 0; }
            }
            public int this[DesignerItem item] { get => _positionsDic.ContainsKey(item.ID) ? _positionsDic[item.ID] : 0; set => _positionsDic[item.ID] = value; }
        }
        /// <summary>
        /// Static, so it is shared by every arranger and every call. Arrange resets it to 0 before
        /// laying out a page.
        /// </summary>
        static int _stepCount;
        private static void setTop(in DesignerItem item, int value) => changeTop(item, _ => value);

        /// <summary>
        /// Cycles through 100, 110, …, 190 and advances on each call. For example, counts 0, 9 and
        /// 10 give 100, 190 and 100, so two gaps computed the same way can differ by up to 90.
        /// </summary>
        private static int getStep() => 100 + 10 * (_stepCount++ % 10);

        public void Arrange(in SherpaPage page, in ConvertContext contex, in string bpProcessName, in IEnumerable<RuleConvertResult> convertResults)
        {
            contex.Cancellation.Check();
            contex.ProgessCallback.Arrangement.Start?.Invoke();
            // Restarting the cycle makes the spacing of a page the same on every run.
            _stepCount = 0;
            var roots = new List<DesignerItem>();
            var comments = new List<DesignerItem>();
            try
            {
                foreach (var item in page.DesignerItems)
                {
                    setTop(item, 0);
                    // Comments get a provisional left here, which the comment loop below replaces.
                    setLeft(item, item.Content.InternalName == "Comment" ? 3 * getStep() : 0);

                    if (item.Content.InternalName == "Comment") { comments.Add(item); continue; }
                    // An item that is the sink of any connection is not a root and keeps left 0
                    // from this pass.
                    if (page.Connections.FirstOrDefault(c => c.SinkID == item.ID) != null) { continue; }

                    roots.Add(item);
                    // A root that is not Start is still placed in the row, but a warning is logged
                    // for it.
                    if (item.Content.InternalName != "Start")
                    {
                        contex.AddMessageToLog(MsgLevelEm.Warning, $"{bpProcessName}::{page.ProcessName}", $"Detected unexpected root item: '{item.Content.DisplayName}'.", StageEm.Arrangement);
                    }
                }

                for (int i = 0; i < roots.Count; i++)
                {
                    var root = roots[i];
                    // Root i goes to i slots of three steps. For example, when the step drawn is
                    // 110, root 1 lands at 330.
                    setLeft(root, i * 3 * getStep());
                }
                for (int i = 0; i < comments.Count; i++)
                {
                    var comment = comments[i];
                    // The +1 leaves one empty slot between the last root and the first comment.
                    setLeft(comment, (i + roots.Count + 1) * 3 * getStep());
                }

                // Single throws when there is no Start result or more than one. The catch below
                // logs this as critical, and the later passes are skipped.
                var start = convertResults.Single(r => r.HeadItem.Content.InternalName == "Start");
                var pageName = $"{bpProcessName}::{page.ProcessName}";
                // In parameters cannot be captured by a lambda, so the delegate is copied to a
                // local first.
                var contexAddMessageToLog = contex.AddMessageToLog;
                Action<MsgLevelEm, string> addMessageToLog = (level, message) => contexAddMessageToLog(level, pageName, message, StageEm.Arrangement);
                // Only blocks reachable from Start get new places. Unreached items keep the row
                // positions from above.
                setRelative(in start, convertResults, 0, 0, new Stack<Guid>(), addMessageToLog);

                contex.Cancellation.Check();
                // Max throws on a page with no items, which ends up in the catch.
                var maxWidth = HorizontalStartOffset + page.DesignerItems.Max(i => i.Width);
                foreach (var item in page.DesignerItems)
                {
                    contex.Cancellation.Check();
                    // Each item is shifted by half the spare width. For example, with a widest
                    // item of 200, maxWidth is 900, so an item 100 wide moves right by 400.
                    changeLeft(item, x => x + (maxWidth - item.Width) / 2);
                    changeTop(item, x => x + VerticalStartOffset);
                }
            }
            catch (Exception ex)
            {
                contex.AddMessageToLog(MsgLevelEm.Critical, $"{bpProcessName}::{page.ProcessName}", $"Exception: {ex.Message}", StageEm.Arrangement);
            }
        }
        void IPositionsArranger.Arrange(in SherpaPage page, in ConvertContext contex, in string bpProcessName, in IEnumerable<RuleConvertResult> convertResults) => Arrange(in page, in contex, in bpProcessName, in convertResults);
        internal static void setLeftValue(in DesignerItem item, int value) => changeLeft(item, _ => value);

        /// <summary>
        /// Places the block named by NextId in the same column, below this block by its height plus
        /// one step. Single throws unless exactly one result has that ID.
        /// </summary>
        internal static void setRelativeNext(in RuleConvertResult res, in IEnumerable<RuleConvertResult> convertResults, in int left, in int top, in Stack<Guid> placedIds, in Action<MsgLevelEm, string> addMessageToLog)
        {
            if (res.NextId.HasValue)
            {
                // Copied to a local because the in parameter res cannot be captured by the lambda.
                var id = res.NextId;
                var next = convertResults.Single(r => r.HeadItem.ID == id);
                setRelative(next, convertResults, left, top + res.HeadItem.Height + getStep(), placedIds, addMessageToLog);
            }
        }
        internal static void setLeft(in DesignerItem item, int value) => changeLeft(item, _ => value);

        /// <summary>
        /// Places the result at left and top, then each exit besides Next (Linker.getExits) in a new
        /// column right of every block placed so far, one step below it, and then the next result
        /// below it in the same column. The stack holds the blocks placed so far: a block reached
        /// again, by a loop or a join, keeps its first place, which is reported.
        /// </summary>
        internal static void setRelative(in RuleConvertResult res, in IEnumerable<RuleConvertResult> convertResults, in int left, in int top, in Stack<Guid> placedIds, in Action<MsgLevelEm, string> addMessageToLog)
        {
            var item = res.HeadItem;
            if (placedIds.Contains(item.ID))
            {
                addMessageToLog(MsgLevelEm.Info, $"The '{item.Content.DisplayName}' block is reached again, by a loop or a join: it keeps its place.");
                return;
            }
            placedIds.Push(item.ID);
            setLeftValue(item, left);
            setTop(item, top);

            // Columns are as wide as the widest block on the page plus one step.
            var columnWidth = convertResults.Max(r => r.HeadItem.Width) + getStep();
            // All exits of this block start at the same height, one step below it.
            var branchTop = top + item.Height + getStep();
            foreach (var (id, _) in Linker.getExits(res))
            {
                var branch = convertResults.FirstOrDefault(r => r.HeadItem.ID == id);
                // Exits that point to no known result are skipped.
                if (branch == null)
                    continue;
                // The stack is copied to a local because in parameters cannot be captured by the
                // lambda below.
                var placed = placedIds;
                // Recomputed for each exit, so the second branch goes right of the blocks placed
                // for the first. The stack is never popped, so it holds every block placed so far.
                var column = convertResults.Where(r => placed.Contains(r.HeadItem.ID)).Max(r => r.HeadItem.Left) + columnWidth;
                setRelative(branch, convertResults, column, branchTop, placedIds, addMessageToLog);
            }
            // Next is placed only after all branches, so its own exits start right of them.
            setRelativeNext(in res, in convertResults, in left, in top, in placedIds, in addMessageToLog);
        }
    }
}
