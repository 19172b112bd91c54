// Stand-in for the outside SherpaCore library: argument models of designer blocks. The code reads
// only their property names (nameof), which name the block properties it sets.
namespace SherpaCore.DesignerItems
{
    public enum SystemType_Blocks
    {
        OrchRemoveTask,
        OrchRemoveTag,
    }

    public class OrchGetListTaskWorkArg
    {
        public string QueueGuid { get; set; }
        public string FilterTaskName { get; set; }
        public string FilterTags { get; set; }
        public string CreatedLater { get; set; }
        public string FilterMaxCount { get; set; }
        public string FilterTaskStatus { get; set; }
        public string ListTaskGuid { get; set; }
    }

    public class OrchSetTaskStatusWorkArg
    {
        public string TaskGuid { get; set; }
        public string Status { get; set; }
        public string PostponedTo { get; set; }
        public string Priority { get; set; }
    }

    public class OrchRemoveTaskWorkArg
    {
        public string FilterTaskGuid { get; set; }
    }

    public class OrchRemoveTagWorkArg
    {
        public string TaskGuid { get; set; }
        public string TagNames { get; set; }
    }

    public class EmailWorkArgs
    {
        public string Tag { get; set; }
        public string DeferUntil { get; set; }
        public string SendTo { get; set; }
        public string Subject { get; set; }
        public string MessageBody { get; set; }
        public string Attachments { get; set; }
    }
}
