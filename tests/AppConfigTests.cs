using SherpaCore;

namespace BluePrismCnv.Business.Tests;

public class AppConfigTests
{
    [Fact]
    public void Instance_writes_the_default_config_when_there_is_none()
    {
        // The data folder follows XDG_DATA_HOME here, so the test keeps to a folder of its own.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", TestSupport.NewFolder());
        var configFile = Path.Combine(AppData.DefaultFolder, "BluePrismCnvConfig.json");
        Assert.False(File.Exists(configFile));

        var config = AppConfig.Instance;

        var expected = Path.Combine("app_data", "log_templates", "log.html");
        Assert.Equal(expected, config.LogTemplateFilePath);
        Assert.Equal("", config.ChildProcessConsoleEncoding);
        Assert.Contains(Newtonsoft.Json.JsonConvert.ToString(expected), File.ReadAllText(configFile));
    }
}
