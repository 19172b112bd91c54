using System.Xml.Linq;
using SherpaCore.Models;

namespace BluePrismCnv.Business.Tests;

/// <summary>
/// Data/Rules/Rules.xml converted once: one page per rule or pass under test. A slip that puts two
/// blocks of a page under one id makes the linking throw ("The same Out connection can be only
/// one"), so this constructor fails and with it every test of the class.
/// </summary>
public class RulesConversion : Conversion
{
    public RulesConversion() : base(Path.Combine("..", "Rules", "Rules.xml"), "Rules Process") { }

    public XDocument Page(string name) => XDocument.Load(ProjectFile(Convertor.PagesFolder, name + ".process"));

    /// <summary>
    /// The id of stage NN on page P of Rules.xml (stage ids 50000000-...-0000000PNN).
    /// </summary>
    public static string StageId(int pageAndStage) => $"50000000-0000-0000-0000-{pageAndStage:D12}";
}

public class RulesTests : IClassFixture<RulesConversion>
{
    private readonly RulesConversion _rules;

    public RulesTests(RulesConversion rules) => _rules = rules;

    private static string id(XElement item) => item.Attribute("ID").Value;

    private static XElement named(XDocument page, string displayName)
        => Conversion.Items(page).Single(i => i.Element("Content").Attribute("DisplayName").Value == displayName);

    /// <summary>
    /// The outgoing connections of a block as "Connector->display name of the sink", ordered.
    /// </summary>
    private static IEnumerable<string> exits(XDocument page, XElement item)
        => Conversion.Connections(page).Where(c => c.From == id(item))
            .Select(c => $"{c.Exit}->{Conversion.Items(page).Single(i => id(i) == c.To).Element("Content").Attribute("DisplayName").Value}")
            .Order();

    [Fact]
    public void Every_page_is_linked_from_Start_laid_out_and_only_the_unknown_action_is_reported()
    {
        var files = Directory.EnumerateFiles(Path.GetDirectoryName(_rules.Result.SherpaProjectFilePath), "*.process", SearchOption.AllDirectories).ToList();
        Assert.Equal(["Choice", "GlobalRecover", "Main", "MultiCalc", "Params", "Queues", "Selenium", "TryBlock", "Wait"], files.Select(Path.GetFileNameWithoutExtension).Order());
        foreach (var file in files)
            Conversion.AssertLinkedFromStartWithoutOverlap(XDocument.Load(file));
        Assert.Equal(["'Action' stage (Call Missing)': Unknown action: 'Missing Object.Do It'."],
            _rules.Log.Where(l => l.Level >= MsgLevelEm.Warning).Select(l => l.Message));
    }

    [Fact]
    public void A_Recover_in_a_block_becomes_the_error_path_of_the_guarded_block_and_a_global_Recover_wraps_the_page()
    {
        // Start -> [block: action, Recover -> Resume] -> End; the Resume leads to Handle, outside.
        // The passes put a try/catch before the action and an abort container after it; a try/catch
        // around one simple, error-raising block and its abort container collapses into that block.
        var page = _rules.Page("TryBlock");
        Assert.Empty(Conversion.Items(page, "TryCatchContainer"));
        Assert.Empty(Conversion.Items(page, "AbortContainer"));
        var action = Conversion.Items(page, "ProcessContainer").Single();
        // The try/catch takes the Recover's stage id and hands it on to the block it collapses into.
        Assert.Equal(RulesConversion.StageId(103), id(action));
        Assert.Equal(["Error->Handle", "Next->End"], exits(page, action));
        Assert.Equal(["Next->Call Missing"], exits(page, Conversion.Items(page, "Start").Single()));
        Assert.Equal(["Next->End"], exits(page, named(page, "Handle")));

        // A Recover in no block: a try/catch after Start holds the page, its error path goes to Handle.
        page = _rules.Page("GlobalRecover");
        var tryCatch = Conversion.Items(page, "TryCatchContainer").Single();
        Assert.Equal(["Next->TryCatch: Global"], exits(page, Conversion.Items(page, "Start").Single()));
        Assert.Equal(["Error->Handle", "Next->Work"], exits(page, tryCatch));
        Assert.Equal(["Next->End"], exits(page, named(page, "Work")));
        Assert.Equal(["Next->End"], exits(page, named(page, "Handle")));
    }

    [Fact]
    public void A_ChoiceStart_becomes_a_chain_of_Ifs_whose_last_False_goes_past_the_ChoiceEnd()
    {
        var page = _rules.Page("Choice");
        var ifs = Conversion.Items(page, "IfCondition").ToList();
        Assert.Equal(2, ifs.Count);
        // The first If takes the stage id and name, so links into the ChoiceStart reach it.
        Assert.Equal(RulesConversion.StageId(302), id(ifs[0]));
        Assert.Equal(["Next->Size?"], exits(page, Conversion.Items(page, "Start").Single()));
        Assert.Equal("$N -gt 10", Conversion.Property(ifs[0], "Condition"));
        Assert.Equal(["False->Small", "True->Set Big"], exits(page, ifs[0]));
        Assert.Equal("$N -lt 0", Conversion.Property(ifs[1], "Condition"));
        Assert.Equal(["False->Otherwise", "True->Set Small"], exits(page, ifs[1]));
        Assert.Equal(["Next->End"], exits(page, named(page, "Otherwise")));
    }

    [Fact]
    public void A_WaitStart_becomes_a_ParallelSelect_of_element_checks_and_a_WaitStart_without_choices_a_Delay()
    {
        var page = _rules.Page("Wait");
        var select = Conversion.Items(page, "ParallelSelect").Single();
        var delay = Conversion.Items(page, "Delay").Single();
        Assert.Equal(RulesConversion.StageId(402), id(select));
        Assert.Equal("5", Conversion.Property(select, "WaitTime"));
        // The timeout path leaves through Next to what follows the WaitEnd: the second wait.
        Assert.Equal(["Choice1->Shown", "Choice2->Gone", "Next->" + delay.Element("Content").Attribute("DisplayName").Value], exits(page, select));

        // Choices without an element fall back to a desktop element check.
        var checks = Conversion.Items(page, "AssertElement").ToList();
        Assert.Equal(["Shown", "Gone"], checks.Select(c => c.Element("Content").Attribute("DisplayName").Value));
        Assert.Equal(["$True", "Equal", "CheckExists", "1"], new[] { "CompareReply", "CompareType", "\u0421ondition", "WaitTime" }.Select(p => Conversion.Property(checks[0], p)));
        Assert.Equal(["$False", "NotEqual", "CheckWindowActive"], new[] { "CompareReply", "CompareType", "\u0421ondition" }.Select(p => Conversion.Property(checks[1], p)));
        Assert.Equal(["Next->On Shown"], exits(page, checks[0]));
        Assert.Equal(["Next->On Gone"], exits(page, checks[1]));

        Assert.Equal(RulesConversion.StageId(406), id(delay));
        Assert.Equal("3", Conversion.Property(delay, "Time"));
        Assert.Equal("Seconds", Conversion.Property(delay, "Units"));
        Assert.Equal(["Next->End"], exits(page, delay));
    }

    [Fact]
    public void Start_and_End_parameters_are_assigned_from_and_to_their_data_items()
    {
        var page = _rules.Page("Params");
        // The input's data item has another name, so Start copies the parameter into it.
        Assert.Equal("$Local_Item = $In_Value", Conversion.Property(Conversion.Items(page, "Start").Single(), "Expression6"));
        // A collection field is no variable: its bracketed name is converted as an expression.
        Assert.Equal("$Out_Value = $Coll.Rows[0].'Field'", Conversion.Property(Conversion.Items(page, "ReturnOrStop").Single(), "Expression6"));
    }

    /// <summary>
    /// "_SetValue+Wait" (ActionRule.SeleniumSetAndWait.cs) and "_GetText+Wait"
    /// (ActionRule.Selenium.cs, reached only when the catch-all TODO converter is tried last) run
    /// through GetWaitParams and WriteResultWithWait like every "+Wait" action; the second has no
    /// WaitBefore input and no WaitSuccess output, so it takes their defaults.
    /// </summary>
    [Fact]
    public void A_Selenium_action_that_waits_first_becomes_a_wait_block_with_the_stage_id_then_the_action_block()
    {
        var page = _rules.Page("Selenium");
        var waits = Conversion.Items(page, "MyBlock93f006").ToDictionary(id);
        var wait = waits[RulesConversion.StageId(602)];
        var action = Conversion.Items(page, "MyBlockc3497e").Single();
        Assert.NotEqual(id(wait), id(action));
        Assert.Equal(["Next->Browser: wait for element"], exits(page, Conversion.Items(page, "Start").Single()));
        Assert.Equal(["Next->Browser: set value"], exits(page, wait));
        Assert.Equal(["\"//form\"", "10"], new[] { "XPath", "Timeout" }.Select(p => Conversion.Property(wait, p)));
        // The wait has run already, so the action only waits a second.
        Assert.Equal(["\"//input\"", "\"Bob\"", "1", "$Found"], new[] { "XPath", "Value", "Timeout", "Exist" }.Select(p => Conversion.Property(action, p)));

        var readWait = waits[RulesConversion.StageId(605)];
        var read = Conversion.Items(page, "MyBlock2c3645").Single();
        Assert.NotEqual(id(readWait), id(read));
        Assert.Equal([id(readWait)], Conversion.Connections(page).Where(c => c.From == id(action)).Select(c => c.To));
        Assert.Equal([id(read)], Conversion.Connections(page).Where(c => c.From == id(readWait)).Select(c => c.To));
        Assert.Equal(["\"//output\"", "$Name_Read"], new[] { "XPath", "Text" }.Select(p => Conversion.Property(read, p)));
        Assert.Equal(["Next->End"], exits(page, read));
        Assert.Empty(Conversion.Items(page, "ToDoBlock"));
    }

    [Fact]
    public void Work_queue_and_email_actions_fill_their_blocks_from_the_mapped_parameters()
    {
        var page = _rules.Page("Queues");
        // Of the three datetime outputs only the deferred one is mapped; the unmapped others keep it.
        Assert.Equal("$When", Conversion.Property(Conversion.Items(page, "OrchGetTask").Single(), "ResultTaskUpdated"));
        // Pending items are those not worked yet.
        Assert.Equal("New", Conversion.Property(Conversion.Items(page, "OrchGetListTask").Single(), "FilterTaskStatus"));
        // A collection of one field still gives that field.
        Assert.Equal("$Mail.Rows[0].'Subject'", Conversion.Property(Conversion.Items(page, "MyBlock794a0d8ad10c47778213fdb183457a9e").Single(), "Subject"));
    }

    [Fact]
    public void A_MultipleCalculation_becomes_one_Assign_with_a_pair_per_step()
    {
        var page = _rules.Page("MultiCalc");
        var assign = Conversion.Items(page, "Assign").Single();
        Assert.Equal(RulesConversion.StageId(702), id(assign));
        Assert.Equal(["$A", "$A * 2", "$B", "\"x\" + $B", ""],
            new[] { "Variable1", "Expression1", "Variable2", "Expression2", "Variable3" }.Select(p => Conversion.Property(assign, p)));
        Assert.Equal(["Next->End"], exits(page, assign));
    }
}
