/*
 * Converts the release export twice with a policy file. The first policy loads, and its effect
 * shows on the If and ForeachRows blocks of the main page. The second names an unknown block, so
 * the run must log the load error and stop by cancelling.
 */
using System.Xml.Linq;

namespace BluePrismCnv.Business.Tests;

public class ConvertPolicyTests
{
    [Fact]
    public void Convert_applies_the_policy_to_the_blocks_and_stops_on_a_policy_that_does_not_load()
    {
        var converted = new Conversion("Release.bprelease", "Main Process", policies: [TestSupport.DataPath("Policies", "Wrap.json")]);

        var main = XDocument.Load(converted.ProjectFile("Main.process"));
        // Unlike the plain conversion in ConvertTests, the condition here is wrapped in
        // parentheses. Single also checks that the page holds exactly one If and one ForeachRows.
        Assert.Equal("($Counter -gt 1 -and $Is_Done -eq $false)", Conversion.Property(Conversion.Items(main, "IfCondition").Single(), "Condition"));
        Assert.Equal("$Row", Conversion.Property(Conversion.Items(main, "ForeachRows").Single(), "Row"));

        var log = new List<string>();
        // A policy that fails to load cancels the whole conversion and does not go on without it.
        // The message passed to the caller's list names the unknown block.
        Assert.Throws<OperationCanceledException>(() => new Conversion("Release.bprelease", "Main Process",
            policies: [TestSupport.DataPath("Policies", "Unknown.json")], log: log));
        Assert.Contains(log, m => m.StartsWith("Error in convert politics") && m.Contains("NoSuchBlock"));
    }
}
