using System.Text.RegularExpressions;
using Xunit;
using static Site;

/// <summary>
/// The jobs of the started site, over HTTP. The site keeps one configuration row, so every test
/// is in this one class (never run in parallel) and starts from empty tables.
/// </summary>
public class SiteTests : IAsyncLifetime
{
    const string Configurations = "ConfigurationTable", CounterSettings = "CounterSettingsTable";
    const string StateLogs = "StateMachineTable", Diagnostics = "WADPerformanceCountersTable";

    public async Task InitializeAsync()
    {
        await Get("Default.aspx");
        foreach (string table in new[] { Configurations, CounterSettings, StateLogs, Diagnostics })
            await Clear(table);
    }

    public Task DisposeAsync() => Task.CompletedTask;

    static async Task<string> SaveConfiguration(params (string, string)[] more)
    {
        var boxes = new List<(string, string)> { ("TextBoxSubscriptionID", "sub-1"), ("TextBoxCertificateThumbPrint", "thumb"),
            ("TextBoxStorageServiceName", "store"), ("Slot", "RadioButton2"), ("TextBoxMaxInstances", "4") };
        return await Post("Configure.aspx", await Get("Configure.aspx"), "ButtonSave", boxes.Concat(more).ToArray());
    }

    [Fact]
    public async Task StartupCreatesTheTablesAndServesHomeAndGuidePages()
    {
        foreach (string table in new[] { Configurations, CounterSettings, StateLogs, Diagnostics })
            Assert.True(await Table(table).ExistsAsync(), table);
        foreach (var (page, title) in new[] { ("Default.aspx", "Instance Controller Administration - Home"),
            ("GuidePage1.aspx", "Guide Page 1 - Instance Controller Administration"),
            ("GuidePage2.aspx", "Guide Page 2 - Instance Controller Basic Configuration") })
        {
            string html = await Get(page);
            Assert.Matches($@"<title>\s*{Regex.Escape(title)}\s*</title>", html);
            Assert.Contains("href=\"GuidePage1.aspx\"", html);
            Assert.Contains("href=\"GuidePage2.aspx\"", html);
        }
    }
}
